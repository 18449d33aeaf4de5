/*
 * Loads the settings state once the main layout has first rendered.
 */
using Nordaza.App.Features.Settings.State;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Nordaza.App.Shared;

public partial class MainLayout
{
    [Inject]
    protected SettingsState settingsState { get; set; } = default!;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs only on the first render, so settings load once per layout instance, not after
        // every re-render.
        if (firstRender)
        {
            await settingsState.Init();
        }
    }
}
