/*
 * Runs the SqliteManager data calls against the databases a TestApp installs and asserts exact
 * rows from that packaged data. It covers bookmark and note queries, lexicon lookups, passages,
 * the book list's sections, reference, text and lexicon search, and next, previous and chapter
 * counts.
 */
using Nordaza.App.Features.Book.Data;
using Nordaza.App.Features.Lexicon.Data;
using Nordaza.App.Features.Notes.Data;
using Nordaza.App.Features.Reader.Data;
using Nordaza.App.Shared.Data;
using Nordaza.Core.Features.Book.Models;
using Nordaza.Core.Features.Book.Models.Values;
using Nordaza.Core.Features.Notes.Models;

namespace Nordaza.Tests;

/// <summary>
/// The public data calls and the data rules that the reader, book list and search rest on, on the
/// packaged databases.
/// </summary>
public class DataCallTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts its own TestApp.
    /// </summary>
    readonly TestApp app = new();

    SqliteManager<Text> Texts => app.Get<SqliteManager<Text>>();

    /// <summary>
    /// Formats each verse as BOOK:chapter:verse, space-separated, so a whole result compares as one
    /// string.
    /// </summary>
    static string Places(IEnumerable<Text> verses) => string.Join(" ", verses.Select(x => $"{x.CommonBook}:{x.Chapter}:{x.Verse}"));

    [Fact]
    public async Task BookmarksByChapterInReadingOrderAndDeleted()
    {
        var bookmarks = app.Get<SqliteManager<Bookmark>>();
        var genesis = new Bookmark { CommonBook = "GENESIS", Chapter = 2, Verse = 1 };
        foreach (var bookmark in new[] { new Bookmark { CommonBook = "REVELATION", Chapter = 1, Verse = 1 }, new Bookmark { CommonBook = "EXODUS", Chapter = 1, Verse = 2 }, genesis, new Bookmark { CommonBook = "GENESIS", Chapter = 1, Verse = 5 } })
        {
            await bookmarks.Insert(bookmark);
        }

        Assert.Equal([(2u, 1u)], (await bookmarks.GetBookmarks("GENESIS", 2)).Select(x => (x.Chapter, x.Verse)));
        // Bookmarks inserted out of order come back by book in reading order, then by chapter and
        // verse: Genesis, then Exodus, then Revelation.
        Assert.Equal(["GENESIS 1:5", "GENESIS 2:1", "EXODUS 1:2", "REVELATION 1:1"],
            (await bookmarks.GetAllBookmarks()).Select(x => $"{x.CommonBook} {x.Chapter}:{x.Verse}"));

        // Relies on Insert having filled in genesis.Id.
        await bookmarks.DeleteBookmark(genesis.Id);
        Assert.Empty(await bookmarks.GetBookmarks("GENESIS", 2));
    }

    [Fact]
    public async Task NotesByHighlightColour()
    {
        var notes = app.Get<SqliteManager<Note>>();
        await notes.Insert(new Note { NoteText = "yellow", HighlightColor = 2, CommonBook = "GENESIS", Chapter = 1, Verse = 1 });
        await notes.Insert(new Note { NoteText = "green", HighlightColor = 3, CommonBook = "GENESIS", Chapter = 1, Verse = 2 });

        // The section number matches HighlightColor, so 2 finds only the yellow note.
        var found = await notes.GetNotesBySection(2);

        Assert.Equal(["yellow"], found.Select(x => x.NoteText));
    }

    [Fact]
    public async Task LexiconEntriesByFirstLetter()
    {
        var entries = await app.Get<SqliteManager<LexiconEntry>>().GetLexiconEntriesByLetter("e");

        // Order() is applied because the call's own order isn't asserted. God is found for e
        // through its transliteration Elohiym, not its English name.
        Assert.Equal(["earth", "God"], entries.Select(x => x.Common).Order());
    }

    [Fact]
    public async Task RelatedLexiconEntriesMatchBacktickAndApostrophe()
    {
        var lexicon = app.Get<SqliteManager<LexiconEntry>>();

        // The apostrophe and backtick spellings of the same term find the same entry.
        Assert.Equal(["Israel"], (await lexicon.GetRelatedLexiconEntries("Yisra'el")).Select(x => x.Common));
        Assert.Equal(["Israel"], (await lexicon.GetRelatedLexiconEntries("Yisra`el")).Select(x => x.Common));
    }

    [Fact]
    public async Task PassagesHoldTheirVersesInReadingOrder()
    {
        var reference = new NordazaTextReference("GENESIS", 1);
        var verses = await Texts.GetPassage(new NordazaPassage(reference, reference, new() { IsFullChapter = true }));

        // A full chapter holds nine rows, verses 0 through 8, all in chapter 1.
        Assert.Equal(Enumerable.Range(0, 9).Select(x => (uint)x), verses.Select(x => x.Verse));
        Assert.All(verses, x => Assert.Equal((uint)1, x.Chapter));

        var acrossChapters = new NordazaPassage(new("GENESIS", 1, 7), new("GENESIS", 2, 2), new());
        // Across a chapter break the passage runs to the end of chapter 1 (verses 7 and 8), then
        // from the start of chapter 2.
        Assert.Equal("GENESIS:1:7 GENESIS:1:8 GENESIS:2:1 GENESIS:2:2", Places(await Texts.GetPassage(acrossChapters)));
    }

    [Fact]
    public async Task BookSummariesGroupIntoSectionsInReadingOrder()
    {
        var sections = (await Texts.GetBookSummariesAsync()).AsSections();

        // Sections follow reading order, and each lists its books with their chapter counts;
        // CommonSection carries the English section name.
        Assert.Equal(["LAW: GENESIS 3, EXODUS 2, JUBILEES 1", "PROPHETS: JOSHUA 2", "NEW WRITINGS: REVELATION 22"],
            sections.Select(x => $"{x.CommonSection}: {string.Join(", ", x.Item3.Select(b => $"{b.CommonBook} {b.Chapters}"))}"));
        // Section keeps the Hebrew name of the same section.
        Assert.Equal("NEVI'IYM", sections[1].Section);
    }

    [Fact]
    public async Task ReferenceSearchFindsAVerseAChapterOrABook()
    {
        // Case and doubled spaces are tolerated. A lone chapter or book yields its first verse,
        // and a verse past the chapter's end yields nothing.
        Assert.Equal("GENESIS:1:3", Places(await Texts.SearchByReference("genesis  1:3")));
        Assert.Equal("EXODUS:2:1", Places(await Texts.SearchByReference("Exodus 2")));
        Assert.Equal("JOSHUA:1:1", Places(await Texts.SearchByReference("joshua")));
        Assert.Empty(await Texts.SearchByReference("genesis 1:99"));
    }

    [Fact]
    public async Task TextSearchRanksThePhraseFirstThenLooserMatches()
    {
        // The whole phrase ranks first (1:7), then looser matches (1:5, then 1:2).
        Assert.Equal("GENESIS:1:7 GENESIS:1:5 GENESIS:1:2", Places(await Texts.SearchByNordazaText("ruach moved over waters")));
        // The second argument limits the search to one book.
        Assert.Empty(await Texts.SearchByNordazaText("ruach moved over waters", "EXODUS"));
        Assert.Equal("EXODUS:1:1 EXODUS:1:2 EXODUS:1:3", Places(await Texts.SearchByNordazaText("Mitsrayim", "EXODUS")));

        // Genesis 1:3 reads "And <em>Elohiym</em> said": the phrase matches across the emphasis.
        Assert.StartsWith("GENESIS:1:3 GENESIS:1:8 ", Places(await Texts.SearchByNordazaText("and Elohiym")));
    }

    [Fact]
    public async Task EnglishWordsSearchAsTheirTransliteration()
    {
        // SearchByLexicon turns each English word into its transliteration: god becomes Elohiym
        // and light becomes owr.
        Assert.Equal("Elohiym owr", await Texts.SearchByLexicon("god light"));

        var (items, term) = await Texts.Search("israel");

        // Search reports the term it actually searched, here the transliteration of israel,
        // together with the verses that hold it.
        Assert.Equal("Yisra'el", term);
        Assert.Equal("EXODUS:1:1 EXODUS:1:2 JOSHUA:1:1", Places(items));
    }

    [Fact]
    public async Task NextAndPreviousBooksFollowSortOrder()
    {
        Assert.Equal("JUBILEES", await Texts.GetNextBook("EXODUS"));
        // JUBILEES sits between EXODUS and JOSHUA in sort order, and both ends of the order give
        // null.
        Assert.Equal("JUBILEES", await Texts.GetPreviousBook("JOSHUA"));
        Assert.Null(await Texts.GetNextBook("REVELATION"));
        Assert.Null(await Texts.GetPreviousBook("GENESIS"));
    }

    [Fact]
    public async Task ChaptersAreCountedPerBook()
    {
        Assert.Equal(22u, await Texts.CountChapters("REVELATION"));
        // An unknown book counts zero chapters rather than failing.
        Assert.Equal(0u, await Texts.CountChapters("NOBOOK"));
    }
}
