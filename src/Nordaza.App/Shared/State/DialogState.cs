/*
 * Tracks whether a dialog for component type T is open; Open and Close set the flag, raise their
 * own event, then notify state observers.
 */
using Microsoft.AspNetCore.Components;

namespace Nordaza.App.Shared.State;

internal sealed class DialogState<T>: ObservableState where T: ComponentBase
{
  public event Action OnOpened;
  public event Action OnClosed;

  public bool IsOpen { get; private set; }

  public void Open()
  {
    IsOpen = true;
    OnOpened?.Invoke();
    StateHasChanged();
  }
  
  public void Close()
  {
    IsOpen = false;
    OnClosed?.Invoke();
    StateHasChanged();
  }
}
