using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using Nordaza.App;
using Nordaza.App.Shared;
#nullable restore
#pragma warning disable 1591

namespace Nordaza.App
{
    /// <summary>
    /// Holds the shared usings for Razor files. The component itself renders nothing.
    /// </summary>
    public class _Imports : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }
    }
}
#pragma warning restore 1591
