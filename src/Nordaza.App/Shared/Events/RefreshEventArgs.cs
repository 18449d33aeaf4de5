/*
 * Holds the event name string used for global refresh notifications.
 */
namespace Nordaza.App.Shared.Events;

internal sealed class RefreshEventArgs
{
  public const string EVENT_NAME = "global:refresh";
}
