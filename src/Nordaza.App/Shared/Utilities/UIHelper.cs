/*
 * Debounce returns a delegate whose calls share one cancellation source, so only a call not
 * followed by another within delay milliseconds runs the action.
 */
namespace Nordaza.App.Shared.Utilities;

internal static class UIHelper
{
  public delegate Task DebouncedMethod<T>(T options);

  public static DebouncedMethod<T> Debounce<T>(Action<T> action, int delay)
  {
    CancellationTokenSource cts = null;
    return async (options) =>
    {
      try
      {
        cts?.Cancel();
        cts = new CancellationTokenSource();
        var task = Task.Delay(delay, cts.Token);
        // A cancelled delay throws here, which the catch swallows.
        await task;
        if (!task.IsCanceled) action(options);
      } catch (OperationCanceledException) {}
    };
  }
}
