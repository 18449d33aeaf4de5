/*
 * Lets subclasses notify subscribers of a state change; with no subscribers, nothing happens.
 */
namespace Nordaza.App.Shared.State;

public abstract class ObservableState
{
  public event Action OnStateHasChanged;

  protected void StateHasChanged() => OnStateHasChanged?.Invoke();
}
