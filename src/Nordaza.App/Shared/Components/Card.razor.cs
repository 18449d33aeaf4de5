/*
 * Gives a card two optional markup slots, one for its header and one for its body.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Nordaza.App.Shared.Components;

public partial class Card : ComponentBase
{
    [Parameter]
    public RenderFragment? CardContent { get; set; }

    [Parameter]
    public RenderFragment? CardHeader { get; set; }
}
