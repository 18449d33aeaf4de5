/*
 * Event data carrying the query text for the lexicon inspect event.
 */
namespace Nordaza.App.Features.Lexicon.Events
{
    public class InspectEventArgs : EventArgs
    {
        public const string EVENT_NAME = "onlexicon:inspect";

        public string? Query { get; set; }
    }
}
