using Nordaza.App.Features.Reader.Data;
using Nordaza.App.Shared.Data;
using Nordaza.App.Shared.State;
using Nordaza.Core.Features.Book.Constants;
using Nordaza.Core.Features.Book.Models;
using Nordaza.Core.Features.Book.Models.Values;
using Microsoft.Extensions.Logging;

namespace Nordaza.App.Features.Reader.State;
                        
/// <summary>
/// State for Reader passage viewer.
/// </summary>
public class ReaderState: ObservableState 
{
    private readonly SqliteManager<Text> _nordaza;

    public const string READER_PLACE_PREFERENCE = "reader_place";

    public const string READER_PLACE_DELIMITER = ";";

    private readonly ILogger<ReaderState> _logger;

    public ReaderState(
        SqliteManager<Text> nordazaText,
        ILogger<ReaderState> logger
    )
    {
        _nordaza = nordazaText;
        _logger = logger;

        try
        {
            // The load is started but not awaited, so the constructor returns before the stored
            // passage is loaded. Exceptions from the task itself are not caught by this try block.
            LoadFromPlaceAsync();
        }
        catch (Exception)
        {
            
        }
        
    }

    /// <summary>
    /// Passage text.
    /// </summary>
    public List<Text>? PassageText { get; private set; }
    
    /// <summary>
    /// Passage object.
    /// </summary>
    public NordazaPassage? Passage { get; private set; }

    /// <summary>
    /// Dictates if (y) scroll should move to a specific `<span verse={verse}>`.
    /// </summary>
    public NordazaPassage? FocusPassage { get; private set; }

    /// <summary>
    /// Passage selected event. With the selected passage.
    /// </summary>
    public event Action<NordazaPassage>? OnPassageSelected;
    
    /// <summary>
    /// Passage focused event. With the focused passage.
    /// </summary>
    public event Action<NordazaPassage>? OnPassageFocused;

    /// <summary>
    /// Passage loaded event. With the loaded passage.
    /// </summary>
    public event Action<List<Text>>? OnPassageLoaded;

    /// <summary>
    /// Read the App preference (local) to set the last visited passage.
    /// </summary>
    private async Task LoadFromPlaceAsync()
    {
        // The place is stored as "BOOK;chapter", for example "GENESIS;3". A malformed value falls
        // back to Genesis 1.
        string[] book_part = Preferences.Default.Get(READER_PLACE_PREFERENCE, "GENESIS;1").Split(READER_PLACE_DELIMITER);
        if(book_part.Length != 2)
            book_part = ["GENESIS","1"];
        
        string book = book_part[0];
        // An unparsable chapter falls back to 1. A stored "0" parses, and OpenChapterAsync then
        // rejects it.
        uint chapter = uint.TryParse(book_part[1], out var parsed) ? parsed : 1;
        
        await OpenChapterAsync(book, chapter);
    }

    /// <summary>
    /// Persist the reader state for reload on startup.
    /// </summary>
    private void SavePlace()
    {
        _logger.LogDebug("{}() -> Place={}", nameof(SavePlace), PassageText?.FirstOrDefault());

        if (PassageText == null || PassageText.Count == 0)
            return;
  
        Text textOne = PassageText.First();
        // The place is taken from the first loaded verse, not from Passage, so it reflects the
        // text that was actually returned.
        Preferences.Default.Set(READER_PLACE_PREFERENCE, $"{textOne.CommonBook}{READER_PLACE_DELIMITER}{textOne.Chapter}");
    }
    
    /// <summary>
    /// Focus the Passage item at the IU.
    /// </summary>
    /// <param name="focus">The passage to focus upon.</param>
    private void SetFocus(NordazaPassage focus)
    {
        _logger.LogInformation("{}({})", nameof(SetFocus), focus);
        FocusPassage = focus;
        // A null focus clears FocusPassage without raising the focus event.
        if (FocusPassage != null)
            OnPassageFocused?.Invoke(FocusPassage);
    }
    
    /// <summary>
    /// Open the chapter but focus on the verse reference.
    /// </summary>
    /// <param name="focus">The passage to focus upon from the target chapter.</param>
    public async Task OpenChapterFromFocusAsync(NordazaPassage focus)
    {
        // Both ends point at the focused verse, but IsFullChapter makes the whole chapter load.
        // The original focus is passed along for scrolling.
        await OpenPassageAsync(new NordazaPassage(
            new NordazaTextReference(
                focus.Start.CommonBook,
                focus.Start.Chapter,
                focus.Start.Verse
            ),
            new NordazaTextReference(
                focus.Start.CommonBook,
                focus.Start.Chapter,
                focus.Start.Verse
            ),
            new NordazaPassageInfo(){IsFullChapter = true}
        ), focus);
    }

    /// <summary>
    /// Open/Navigate to a chapter.
    /// </summary>
    /// <param name="commonBook">Book name (see <see cref="BookNameConversions"/>).</param>
    /// <param name="chapter">Chapter id.</param>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public async Task OpenChapterAsync(string commonBook, uint chapter)
    {
        // Chapters are 1-based. The uint type already excludes negative values.
        if (chapter is < 1)
            throw new ArgumentOutOfRangeException(nameof(chapter));

        await OpenPassageAsync(new NordazaPassage(
            new NordazaTextReference(
                commonBook,
                chapter,
                null
            ),
            new NordazaTextReference(
                commonBook,
                chapter,
                null
            ),
            new NordazaPassageInfo(){IsFullChapter = true}
        ));
    }

    /// <summary>
    /// Open a passage. 
    /// </summary>
    /// <param name="passage">The passage range to fetch.</param>
    /// <param name="focus">(Optional) verse within passage to focus upon. Browser scrolls (y) to this verse when needed.</param>
    public async Task OpenPassageAsync(NordazaPassage passage, NordazaPassage? focus = null)
    {
        try
        {
            _logger.LogInformation("{}({}, {})", nameof(OpenPassageAsync), passage, focus);
            Passage = passage;
            // Subscribers are told about the selection before the text loads, so they can react
            // while the query runs.
            OnPassageSelected?.Invoke(Passage);
            PassageText = await _nordaza.GetPassage(Passage);

            OnPassageLoaded?.Invoke(PassageText);

            SetFocus(focus!);
                
            StateHasChanged();
            // The place is saved only after a successful load. Any failure in this block is
            // logged, leaving the passage text and saved place as they were.
            SavePlace();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{}({}) failed", nameof(OpenPassageAsync), passage);
        }
    }
    
    /// <summary>
    /// Nav to next chapter. Move current passage by a single chapter. Does not have to be sequential.
    /// </summary>
    public async Task NextChapterAsync()
    {
        if (Passage is not null)
        {
            var (start, end, info) = Passage;
            uint maxChapters = await _nordaza.CountChapters(end.CommonBook);
            // A null chapter is treated as chapter 1 when checking against the book's chapter
            // count.
            if (maxChapters > (end.Chapter ?? 1)) {
                NordazaTextReference next = end with {
                    Chapter = end.Chapter + 1,
                    Verse = 1
                };
                NordazaPassage pointer = new NordazaPassage(
                    next,
                    next,
                    new NordazaPassageInfo {
                        IsFullChapter = true
                    }
                );
                await OpenPassageAsync(pointer, pointer);
            } else {
                string? bookToLoad = null;
                // Books listed in AdditionalBooks are stepped over. The loop keeps moving forward
                // until it reaches a book outside that list.
                do
                {
                    // bookToLoad starts out null, so the first pass steps from the current book
                    // and later passes step from the last book returned.
                    bookToLoad = await _nordaza.GetNextBook(bookToLoad ?? end.CommonBook);
                }
                while (BookNameConversions.AdditionalBooks.Contains(bookToLoad));

                await OpenPassageAsync(new NordazaPassage(
                    new NordazaTextReference(
                        bookToLoad,
                        1,
                        1
                    ),
                    new NordazaTextReference(
                        bookToLoad,
                        1,
                        1
                    ),
                    new NordazaPassageInfo(){IsFullChapter = true}
                ));
            }
        }
        else
        {
            // With no passage open yet, stepping forward opens Genesis 1.
            await OpenPassageAsync(new NordazaPassage(
                new NordazaTextReference(
                    CommonBook.GENESIS,
                    1,
                    null
                ),
                new NordazaTextReference(
                    CommonBook.GENESIS,
                    1,
                    null
                ),
                new NordazaPassageInfo(){IsFullChapter = true}
            ));
        }
    }

    /// <summary>
    /// Nav to previous chapter. Move current passage by a single chapter. Does not have to be sequential.
    /// </summary>
    public async Task PreviousChapterAsync()
    {
        if (Passage is not null)
        {
            var (start, end, info) = Passage;
                
            // Only chapter 1 or lower moves back a book. A null chapter fails this comparison and
            // falls through to the else branch.
            if (start.Chapter <= 1) {
                string? bookToLoad = null;
                do
                {
                    // Steps backward through the books the same way as NextChapterAsync, skipping
                    // AdditionalBooks.
                    bookToLoad = await _nordaza.GetPreviousBook(bookToLoad ?? start.CommonBook);
                }
                while (BookNameConversions.AdditionalBooks.Contains(bookToLoad));
                    
                // The book is opened at its last chapter, so stepping back from chapter 1 lands at
                // the end of the previous book.
                var numChapters = await _nordaza.CountChapters(bookToLoad);
                await OpenPassageAsync(new NordazaPassage(
                    new NordazaTextReference(
                        bookToLoad,
                        numChapters,
                        null
                    ),
                    new NordazaTextReference(
                        bookToLoad,
                        numChapters,
                        null
                    ),
                    new NordazaPassageInfo(){IsFullChapter = true}
                ));
            } else {
                NordazaTextReference previous = start with {
                    Chapter = start.Chapter - 1,
                    Verse = 1
                };
                NordazaPassage pointer = new NordazaPassage(
                    previous,
                    previous,
                    new NordazaPassageInfo {
                        IsFullChapter = true
                    }
                );
                await OpenPassageAsync(pointer, pointer);
            }
        }
        else
        {
            // With no passage open yet, stepping back opens Genesis 1, as NextChapterAsync does.
            await OpenPassageAsync(new NordazaPassage(
                new NordazaTextReference(
                    CommonBook.GENESIS,
                    1,
                    null
                ),
                new NordazaTextReference(
                    CommonBook.GENESIS,
                    1,
                    null
                ),
                new NordazaPassageInfo(){IsFullChapter = true}
            ));
        }
    }
}
