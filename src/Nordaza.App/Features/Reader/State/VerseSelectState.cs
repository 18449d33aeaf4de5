/*
 * Keeps the verses picked in the reader as an ordered list and calls StateHasChanged after each
 * add, remove or clear, so subscribers can refresh.
 */
using Nordaza.App.Shared.State;
using Nordaza.Core.Features.Book.Models;

namespace Nordaza.App.Features.Reader.State;

/// <summary>
/// The verses selected in the reader. Every change notifies subscribers.
/// </summary>
public class VerseSelectState : ObservableState
{
    private readonly List<Text> _current = new();

    public IReadOnlyList<Text> Current => _current;

    public void AddToSelection(Text text)
    {
        // There is no duplicate check: adding the same verse twice keeps two entries.
        _current.Add(text);
        StateHasChanged();
    }

    public void RemoveFromSelection(Text text)
    {
        _current.Remove(text);
        StateHasChanged();
    }

    public void Clear()
    {
        _current.Clear();
        StateHasChanged();
    }
}
