using Nordaza.App.Features.Reader.Data;
using Nordaza.App.Shared.Data;
using Nordaza.App.Shared.State;
using Nordaza.Core.Features.Book.Models;
using Microsoft.Extensions.Logging;

namespace Nordaza.App.Features.Search.State;
                         
/// <summary>
/// State for search functionality.
/// </summary>
public class SearchState : ObservableState
{
    private readonly SqliteManager<Text> _nordazaService;
    
    private readonly ILogger<SearchState> _logger;

    public SearchState(SqliteManager<Text> nordaza, ILogger<SearchState> logger)
    {
        _nordazaService = nordaza;
        _logger = logger;
            
        Term = "";
        HighlightTerm = "";
    }

    /// <summary>
    /// Search result event.
    /// </summary>
    public event Action<List<Text>, string>? OnResult;


    private CancellationTokenSource? TokenSource { get; set; }

    /// <summary>
    /// Raw search term entered by user.
    /// </summary>
    public string Term { get; private set; }

    /// <summary>
    /// Search term formatted as regex.
    /// </summary>
    public string HighlightTerm { get; private set; }

    /// <summary>
    /// All search results.
    /// </summary>
    public List<Text>? Results { get; private set; }

    /// <summary>
    /// y-scroll offset.
    /// </summary>
    public double? ScrollOffset { get; set; } = null;

    /// <summary>
    /// Execute search query.
    /// </summary>
    /// <param name="term">The term to query.</param>
    /// <param name="book">Book to restrict search. When `null`, search entire Bible.</param>
    public Task SearchAsync(string term, string? book = null)
    {
        _logger.LogDebug("Searching...");

        // Cancels any search still running, so only the newest call can publish its results.
        TokenSource?.Cancel();
        TokenSource = new CancellationTokenSource();
        CancellationToken cancellationToken = TokenSource.Token;
            
        // The token is checked again after the query returns, because Search itself is not given
        // the token. A superseded search still runs to completion but is then discarded.
        return Task.Run(async () =>
        {
            if(cancellationToken.IsCancellationRequested)
                return;
                
            // Don't re-query yourself when binding to this event
            Term = term;

            _logger.LogDebug("Fire search event: {}", term);
            (List<Text>? results, string newTerm) = await _nordazaService.Search(term, book);
                
            if(cancellationToken.IsCancellationRequested)
                return;
                
            _logger.LogDebug("Search complete: fire result event.");
            Results = results;
            // HighlightTerm comes back from the query rather than from the raw input, so the
            // highlighting matches what was actually searched.
            HighlightTerm = newTerm;
            // This runs on the thread-pool thread from Task.Run, so subscribers must marshal to
            // the UI thread themselves.
            OnResult?.Invoke(results, HighlightTerm);
                
            StateHasChanged();
        }, cancellationToken);
    }

    public void Clear()
    {
        // HighlightTerm is left unchanged here. A search still running is cancelled.
        TokenSource?.Cancel();
        Term = "";
        Results = null;
        ScrollOffset = null;
            
        StateHasChanged();
    }
}
