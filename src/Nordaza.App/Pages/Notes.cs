/*
 * Serves the notes route as a heading, a line break and the abridged-edition banner, so the page
 * contains only that notice.
 */
using Nordaza.App.Features.Abridged.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Nordaza.App.Pages;

[Route("/Notes")]
public class Notes : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<h1>Notes</h1>");
        builder.AddMarkupContent(1, "<br>\n");
        builder.OpenComponent<AbridgedBanner>(2);
        builder.CloseComponent();
    }
}
