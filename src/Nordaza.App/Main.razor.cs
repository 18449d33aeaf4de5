/*
 * Builds the app's root routing component in C#. A Router scans this assembly for routable
 * components and renders a matched route inside MainLayout. After each navigation, it moves focus
 * to the first h1. When no route matches, it renders an alert paragraph inside the same layout.
 */
using Nordaza.App.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace Nordaza.App
{
    public class Main : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Router>(0);
            builder.AddComponentParameter(1, "AppAssembly", typeof(Main).Assembly);
            builder.AddAttribute(2, "Found", (RenderFragment<RouteData>)RenderFound);
            builder.AddAttribute(3, "NotFound", (RenderFragment)RenderNotFound);
            builder.CloseComponent();
        }

        private static RenderFragment RenderFound(RouteData routeData) => builder =>
        {
            builder.OpenComponent<RouteView>(0);
            builder.AddComponentParameter(1, "RouteData", routeData);
            builder.AddComponentParameter(2, "DefaultLayout", typeof(MainLayout));
            builder.CloseComponent();
            // Sequence numbers continue after the RouteView's so that every frame in this fragment
            // keeps a distinct, stable number for render diffing.
            builder.OpenComponent<FocusOnNavigate>(3);
            builder.AddComponentParameter(4, "RouteData", routeData);
            builder.AddComponentParameter(5, "Selector", "h1");
            builder.CloseComponent();
        };

        private static void RenderNotFound(RenderTreeBuilder builder)
        {
            builder.OpenComponent<LayoutView>(0);
            builder.AddComponentParameter(1, "Layout", typeof(MainLayout));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                // Markup content is inserted as raw HTML, so the quotes inside are escaped for the
                // C# string.
                content.AddMarkupContent(0, "<p role=\"alert\">Sorry, there's nothing at this address.</p>");
            }));
            builder.CloseComponent();
        }
    }
}
