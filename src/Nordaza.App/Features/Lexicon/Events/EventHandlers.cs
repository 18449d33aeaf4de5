using Microsoft.AspNetCore.Components;

namespace Nordaza.App.Features.Lexicon.Events
{
    /// <summary>
    /// Lets components listen with @onlexicon:inspect. index.html registers the browser side.
    /// </summary>
    [EventHandler(InspectEventArgs.EVENT_NAME, typeof(InspectEventArgs), enableStopPropagation: true, enablePreventDefault: true)]
    public static class EventHandlers
    {
    }
}
