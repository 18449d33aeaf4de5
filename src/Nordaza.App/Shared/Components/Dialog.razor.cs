using Nordaza.App.Features.Lexicon.Components;
using Nordaza.App.Shared.State;
using Microsoft.AspNetCore.Components;

namespace Nordaza.App.Shared.Components;

/// <summary>
/// Shows its content while the quick reference's dialog state is open; its Close button closes it.
/// </summary>
public partial class Dialog : ComponentBase
{
    [Inject]
    private DialogState<QuickReference> State { get; set; } = default!;

    [Parameter]
    public RenderFragment? ChildContent { get; set; }
}
