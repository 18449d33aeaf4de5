/*
 * Exercises the reader page end to end: rendering a chapter, moving between chapters, the saved
 * reading place across restarts, copying selected verses, scrolling to a search hit and the
 * lexicon dialog. Reader calls run on the renderer's dispatcher through InvokeAsync and are waited
 * on. The test then checks the rendered heading, the captured log, the clipboard, the recorded JS
 * calls or the state objects.
 */
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Storage;
using Nordaza.App;
using Nordaza.App.Features.Lexicon.Events;
using Nordaza.App.Features.Lexicon.State;
using Nordaza.App.Features.Reader.State;
using Nordaza.App.Pages;
using Nordaza.Core.Features.Book.Models.Values;

namespace Nordaza.Tests;

/// <summary>
/// The reader, its navigation, reading place, verse copy and lexicon quick reference, and its arrival
/// from search, through ReaderState, CurrentPassage, Passage and QuickReference as the program joins
/// them.
/// </summary>
public class ReaderTests : IDisposable
{
    readonly AppTestContext context = new();

    public void Dispose() => context.Dispose();

    ReaderState Reader => context.Get<ReaderState>();

    /// <summary>
    /// Joins the heading's spans, for example Bere'shiyth Genesis 1.
    /// </summary>
    static string Heading(IRenderedComponent<Reader> reader) => string.Join(" ", reader.FindAll("h1 span").Select(x => x.TextContent));

    IRenderedComponent<Reader> RenderReaderAt(string book, uint chapter)
    {
        var reader = context.Render<Reader>();
        TestApp.Loaded(Reader);
        // The chapter is opened on the renderer's dispatcher and waited on. A heading that ends in
        // the chapter number shows the render has caught up.
        reader.InvokeAsync(() => Reader.OpenChapterAsync(book, chapter)).Wait();
        reader.WaitForAssertion(() => Assert.EndsWith($" {chapter}", Heading(reader)));
        return reader;
    }

    [Fact]
    public void ReaderShowsTheCurrentChapterWithItsIntroVersesAndTerms()
    {
        var reader = context.Render<Reader>();

        reader.WaitForAssertion(() => Assert.Equal("Bere'shiyth Genesis 1", Heading(reader)));
        Assert.Equal("The account of the beginning of all things.", reader.Find(".cmp-passage__intro").TextContent.Trim());
        // Eight verse elements are shown, with the intro outside them.
        Assert.Equal(8, reader.FindAll(".cmp-passage__verse").Count);
        // The first verse marks three lexicon terms, in text order.
        Assert.Equal(["Elohiym", "shamayim", "erets"], reader.FindAll(".cmp-passage__verse")[0].QuerySelectorAll("[data-lexicon]").Select(x => x.TextContent));
    }

    [Fact]
    public void ChevronsStepOverAdditionalBooksAndStopAtTheEnds()
    {
        var reader = RenderReaderAt("EXODUS", 2);

        // From Exodus 2, the last chapter of Exodus, Next skips JUBILEES and lands on Joshua 1;
        // Previous goes back to Exodus 2.
        reader.Find("#next").Click();
        reader.WaitForAssertion(() => Assert.Equal("Yahusha Joshua 1", Heading(reader)));
        reader.Find("#previous").Click();
        reader.WaitForAssertion(() => Assert.Equal("Shemoth Exodus 2", Heading(reader)));

        reader = RenderReaderAt("GENESIS", 1);
        Assert.Empty(reader.FindAll("#previous"));
        // With no #previous button shown, PreviousChapter is called directly; at Genesis 1 it
        // leaves the chapter unchanged.
        reader.InvokeAsync(() => reader.FindComponent<Nordaza.App.Features.Reader.Components.CurrentPassage>().Instance.PreviousChapter()).Wait();
        Assert.Equal("Bere'shiyth Genesis 1", Heading(reader));

        reader = RenderReaderAt("REVELATION", 22);
        Assert.Empty(reader.FindAll("#next"));
        // Likewise NextChapter at Revelation 22, the last chapter, changes nothing.
        reader.InvokeAsync(() => reader.FindComponent<Nordaza.App.Features.Reader.Components.CurrentPassage>().Instance.NextChapter()).Wait();
        Assert.Equal("Chizayon Revelation 22", Heading(reader));
    }

    [Fact]
    public async Task ChapterZeroIsRefused()
    {
        // Chapters count from 1, and 0 throws ArgumentOutOfRangeException.
        await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => Reader.OpenChapterAsync("GENESIS", 0));
    }

    [Fact]
    public async Task ThePlaceIsSavedAndOpenedOnTheNextStart()
    {
        await TestApp.Loaded(Reader).OpenChapterAsync("JOSHUA", 2);
        // The place is stored as book and chapter joined by a semicolon, for example JOSHUA;2.
        Assert.Equal("JOSHUA;2", Preferences.Default.Get(ReaderState.READER_PLACE_PREFERENCE, ""));

        // A second TestApp started with a copy of preferences.json reopens Joshua 2.
        var restarted = TestApp.Loaded(new TestApp(folder => File.Copy(Path.Combine(context.App.Folder, "preferences.json"), Path.Combine(folder, "preferences.json"))).Get<ReaderState>());
        Assert.Equal(("JOSHUA", 2u), (restarted.Passage!.Start.CommonBook, restarted.Passage.Start.Chapter));

        // A saved place with no chapter falls back to Genesis 1.
        var malformed = TestApp.Loaded(new TestApp(folder => File.WriteAllText(Path.Combine(folder, "preferences.json"), """{"reader_place":"EXODUS"}""")).Get<ReaderState>());
        Assert.Equal(("GENESIS", 1u), (malformed.Passage!.Start.CommonBook, malformed.Passage.Start.Chapter));
    }

    [Fact]
    public async Task SelectedVersesAreCopiedWithTheirReference()
    {
        var reader = RenderReaderAt("GENESIS", 1);

        reader.FindAll(".cmp-passage__verse")[0].Click();
        // Clicking a verse shows the count input, and entering 3 selects verses 1 to 3.
        reader.WaitForAssertion(() => reader.Find("#verse-selection-count").Input("3"));
        reader.WaitForAssertion(() => Assert.Equal("Verses 1 - 3", reader.Find("label").TextContent));
        reader.Find(".iconbase").Click();

        reader.WaitForAssertion(() => Assert.Contains("[alert] Text copied!", context.Log));
        // Verse texts are joined by spaces and followed by Hebrew (common) chapter:first-last.
        Assert.Equal("In the beginning Elohiym made the shamayim and the erets. The erets was empty, and the ruach moved above the waters. And Elohiym said, Let there be owr; and there was owr. Bere'shiyth (Genesis) 1:1-3",
            await Clipboard.Default.GetTextAsync());
        // After copying, the selection controls close.
        reader.WaitForAssertion(() => Assert.Empty(reader.FindAll("#verse-selection-count")));

        reader.FindAll(".cmp-passage__verse")[1].Click();
        // Starting at verse 2 and asking for 8 copies only 5 verses, 2 to 6, with a partial-copy
        // alert.
        reader.WaitForAssertion(() => reader.Find("#verse-selection-count").Input("8"));
        reader.Find(".iconbase").Click();

        reader.WaitForAssertion(() => Assert.Contains("[alert] Text partially copied: You can only select 5 at a time", context.Log));
        Assert.EndsWith("Bere'shiyth (Genesis) 1:2-6", await Clipboard.Default.GetTextAsync());
    }

    [Fact]
    public void ASearchResultOpensItsChapterScrolledToItsVerse()
    {
        // Registers scroll.js with bUnit so that its scrollTo calls are recorded.
        var scroll = context.JSInterop.SetupModule("./scripts/shared/scroll.js");
        var reader = context.Render<Reader>();
        var verse = new NordazaTextReference("GENESIS", 1, 4);

        TestApp.Loaded(Reader);
        reader.InvokeAsync(() => Reader.OpenChapterFromFocusAsync(new NordazaPassage(verse, verse, new() { IsFullChapter = true }))).Wait();

        // The target id follows the verse anchor format: #x, then book, chapter and verse.
        reader.WaitForAssertion(() => Assert.Contains(scroll.Invocations["scrollTo"], x => Equals(x.Arguments[0], "#xgenesis-1-4")));
    }

    [Fact]
    public void TappedTermOpensItsLexiconEntriesUntilClosed()
    {
        context.Navigation.NavigateTo("/Reader");
        var main = context.Render<Main>();
        TestApp.Loaded(Reader);
        main.InvokeAsync(() => Reader.OpenChapterAsync("EXODUS", 1)).Wait();
        main.WaitForAssertion(() => Assert.Contains("Yisra'el", main.Find(".cmp-passage").TextContent));

        // Raises the lexicon inspect event with the tapped term as Query, as the browser side
        // would.
        main.Find(".cmp-passage").TriggerEvent(InspectEventArgs.EVENT_NAME, new InspectEventArgs { Query = "Yisra'el" });

        main.WaitForAssertion(() => Assert.Equal("Lexicon entries for Yisra'el", main.Find(".cmp-dialog h2").TextContent));
        // The entry found for the apostrophe form is listed under its backtick spelling.
        Assert.Equal(["Yisra`el"], main.FindAll(".cmp-dialog strong").Select(x => x.TextContent));

        main.Find(".cmp-dialog__close").Click();
        main.WaitForAssertion(() => Assert.Empty(main.FindAll(".cmp-dialog")));
        // Closing clears the entries in LexiconQuickReferenceState as well as removing the dialog
        // markup.
        Assert.Null(context.Get<LexiconQuickReferenceState>().LexiconEntries);
    }
}
