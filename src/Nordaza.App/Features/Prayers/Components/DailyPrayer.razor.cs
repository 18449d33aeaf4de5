/*
 * Blazor component that loads the prayer for the current day and time of day into Model once it
 * initializes; Model stays null if no row matches.
 */
using Nordaza.App.Features.Prayers.Data;
using Nordaza.App.Shared.Data;
using Nordaza.Core.Features.Prayers.Models;
using Microsoft.AspNetCore.Components;

namespace Nordaza.App.Features.Prayers.Components;

public partial class DailyPrayer : ComponentBase
{
    #nullable disable
    [Inject] private SqliteManager<Prayer> Prayers { get; set; }
    private Prayer? Model { get; set; }
    #nullable enable

    protected override async Task OnInitializedAsync()
    {
        Model = await Prayers.GetDailyPrayerAsync();
    }
}
