using Nordaza.App.Features.Book.Data;
using Nordaza.App.Features.Reader.State;
using Nordaza.App.Shared.Data;
using Microsoft.AspNetCore.Components;

namespace Nordaza.App.Pages;

public partial class Book
{
    [Inject]
    ReaderState Reader { get; set; }

    [Inject]
    NavigationManager Navigation { get; set; }

    /// <summary>
    /// Opens chapter 1 without awaiting it, so navigation happens immediately and the reader loads
    /// in the background. Errors from that load are not observed here.
    /// </summary>
    public void OpenBookInReader(BookSummary summary)
    {
        // Open the first chapter of the book in the reader.
        Reader.OpenChapterAsync(summary.CommonBook, chapter: 1).ConfigureAwait(false);

        // Navigate to the chapter list of the book.
        Navigation.NavigateTo($"/Book/{summary.CommonBook}");
    }
}
