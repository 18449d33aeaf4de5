/*
 * Renders only a heading naming the file, with no state, services or handlers. It has no route
 * attribute, so it appears only where another component embeds it.
 */
using Nordaza.App.Features.Settings.State;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Nordaza.App.Pages;

public class Settings_razor : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h3>Settings.razor</h3>");
    }
}
