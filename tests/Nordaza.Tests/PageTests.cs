/*
 * Renders the app's pages in an AppTestContext and drives them as a user would, with clicks, input
 * and change events. It then checks the markup, the navigation URI, ReaderState or the captured
 * log for the result. Searches and navigation finish asynchronously, so most checks go through
 * WaitForAssertion.
 */
using Microsoft.Maui.ApplicationModel;
using Nordaza.App;
using Nordaza.App.Features.Reader.State;
using Nordaza.App.Features.Search.State;
using Nordaza.App.Features.Settings.State;
using Nordaza.App.Pages;
using Nordaza.App.Shared.Components;
using Nordaza.Core.Features.Prayers.Utility;

namespace Nordaza.Tests;

/// <summary>
/// Home, book and chapter lists, search, settings, the abridged pages and navigation, through the
/// pages, fed the services that MauiProgram registers.
/// </summary>
public class PageTests : IDisposable
{
    /// <summary>
    /// A new context for each test; Dispose puts Console output back.
    /// </summary>
    readonly AppTestContext context = new();

    public void Dispose() => context.Dispose();

    [Fact]
    public void HomeShowsTodaysPrayerAndOpensSettings()
    {
        context.Navigation.NavigateTo("/");
        var home = context.Render<Nordaza.App.Pages.Index>();

        // The root address lands on /Home.
        Assert.EndsWith("/Home", context.Navigation.Uri);
        var now = DateTime.Now;
        // The expected text comes from the same DateTime extensions that CoreRuleTests pins down,
        // evaluated at the test's own clock.
        home.WaitForAssertion(() => Assert.Contains($"{now.AsPrayerDay()} - {now.AsPrayerTimeOfDay()}", home.Find(".cmp-daily-prayer").TextContent));

        home.Find(".topbar .cmp-icon").Click();
        home.WaitForAssertion(() => Assert.EndsWith("/Home/Settings", context.Navigation.Uri));
    }

    [Fact]
    public void BookListRefusesAdditionalBooksAndOpensOthers()
    {
        var books = context.Render<Book>();
        books.WaitForAssertion(() => Assert.Equal(3, books.FindAll("section").Count));
        Assert.Equal(["Torah (Law)", "Nevi'iym (Prophets)", "Ketuviym Hadashiym (New Writings)"], books.FindAll("h1").Select(x => x.TextContent));

        books.Find("button.hidden").Click();
        // The button.hidden entry shows an alert, seen in the captured log, and does not navigate.
        books.WaitForAssertion(() => Assert.Contains("[alert] Book Unavailable", context.Log));
        Assert.DoesNotContain("/Book/", context.Navigation.Uri);

        books.FindAll("button").First(x => x.TextContent.Contains("Exodus")).Click();
        books.WaitForAssertion(() => Assert.EndsWith("/Book/EXODUS", context.Navigation.Uri));
        var reader = context.Get<ReaderState>();
        // Opening a book sets the reader's passage to its chapter 1.
        books.WaitForAssertion(() => Assert.Equal(("EXODUS", 1u), (reader.Passage?.Start.CommonBook, reader.Passage?.Start.Chapter)));
    }

    [Fact]
    public void ChapterListOpensTheChosenChapterInTheReader()
    {
        var chapters = context.Render<Chapters>(parameters => parameters.Add(x => x.CommonBook, "GENESIS"));
        chapters.WaitForAssertion(() => Assert.Equal(["1", "2", "3"], chapters.FindAll(".grid-item").Select(x => x.TextContent)));
        Assert.Equal("Bere'shiyth (Genesis)", chapters.Find("h2").TextContent);

        // The second grid item is chapter 2, and the reader then holds only chapter 2's rows.
        chapters.FindAll(".grid-item")[1].Click();

        var reader = context.Get<ReaderState>();
        chapters.WaitForAssertion(() => Assert.EndsWith("/Reader", context.Navigation.Uri));
        Assert.Equal([2u], reader.PassageText!.Select(x => x.Chapter).Distinct());
    }

    [Fact]
    public void SearchPagesResultsAndOpensOneInTheReader()
    {
        var results = 0;
        // Counts OnResult events to check that typing vision raises exactly one result set, shown
        // as the first 20 matches.
        context.Get<SearchState>().OnResult += (_, _) => results++;
        var search = context.Render<Search>();
        search.Find("#search").Input("vision");
        search.WaitForAssertion(() => Assert.Equal((1, 20), (results, search.FindAll("li").Count)), TimeSpan.FromSeconds(5));
        Assert.Equal("vision", search.Find("li mark").TextContent);

        search.Find("button.more").Click();
        // The More button loads the rest, 23 in all, and then disappears.
        search.WaitForAssertion(() => Assert.Equal(23, search.FindAll("li").Count));
        Assert.Empty(search.FindAll("button.more"));

        // Filtering to GENESIS reports no results for vision; choosing ALL brings back the first
        // page.
        search.Find("#book-select").Change("GENESIS");
        search.WaitForAssertion(() => Assert.Equal("No results found.", search.Find(".search-status").TextContent), TimeSpan.FromSeconds(5));

        search.Find("#book-select").Change("ALL");
        search.WaitForAssertion(() => Assert.Equal(20, search.FindAll("li").Count), TimeSpan.FromSeconds(5));
        search.Find("#search").Input("vi");
        // Half a second after the two-letter query vi, the 20 earlier results still stand.
        Thread.Sleep(500);
        Assert.Equal(20, search.FindAll("li").Count);

        search.Find("#search").Input("genesis 1:4");
        // A reference query gives one result. Opening it loads all of Genesis 1 (nine rows)
        // focused on verse 4, and leaves a scroll offset in SearchState.
        search.WaitForAssertion(() => Assert.Single(search.FindAll("li")), TimeSpan.FromSeconds(5));
        search.Find("li button").Click();

        var reader = context.Get<ReaderState>();
        search.WaitForAssertion(() => Assert.Equal(4u, reader.FocusPassage?.Start.Verse));
        Assert.Equal(9, reader.PassageText!.Count);
        Assert.EndsWith("/Reader", context.Navigation.Uri);
        Assert.NotNull(context.Get<SearchState>().ScrollOffset);
    }

    [Fact]
    public void SettingsAreSavedAndApplied()
    {
        var settings = context.Render<Settings>();
        // The version shown comes from AppInfo, which reads the app assembly's version, and it
        // must not be empty.
        Assert.Contains($"Version {AppInfo.Current.VersionString}", settings.Find("h4").TextContent);
        Assert.NotEqual("", AppInfo.Current.VersionString);

        settings.Find("#font-size-select").Input("20");
        settings.Find("#font-size-select").Change("20");
        settings.Find("#font-georgia").Change(true);
        settings.Find("#use-dark-mode").Change(true);

        settings.WaitForAssertion(() =>
        {
            // The saved values are read back through SettingsState's static getters.
            Assert.Equal((20, "Georgia", true), (SettingsState.GetFontSize(), SettingsState.GetFont(), SettingsState.GetDarkMode()));
            // Loose JS interop records every call, and the first argument of each holds the script
            // that applies a setting.
            var scripts = context.JSInterop.Invocations.Select(x => x.Arguments[0]?.ToString()).ToList();
            Assert.Contains("document.getElementsByTagName('html')[0].style.fontSize = '20pt'", scripts);
            Assert.Contains("document.getElementsByTagName('main')[0].style.fontFamily = \"Georgia\"", scripts);
            Assert.Contains("document.body.dataset['theme'] = \"dark\"", scripts);
        });
    }

    [Fact]
    public void NotesAndLexiconShowTheFullVersionBanner()
    {
        var notes = context.Render<Notes>();
        var lexicon = context.Render<Lexicon>();

        Assert.Equal("Notes", notes.Find("h1").TextContent);
        // Notes and Lexicon each render the abridged-version banner.
        Assert.Contains("unavailable in the Abridged version", notes.Markup);
        Assert.Contains("unavailable in the Abridged version", lexicon.Markup);
    }

    [Fact]
    public void UnknownAddressStaysInsideTheLayoutAndFooterMarksTheActivePage()
    {
        context.Navigation.NavigateTo("/nowhere");
        var main = context.Render<Main>();

        // An unmatched route shows the not-found alert inside Main's layout, with all six footer
        // links.
        main.WaitForAssertion(() => Assert.Equal("Sorry, there's nothing at this address.", main.Find("p[role='alert']").TextContent));
        Assert.Equal(6, main.FindAll("footer .cmp-navigation__link").Count);

        context.Navigation.NavigateTo("/Book/GENESIS");
        var navigation = main.FindComponent<Navigation>();
        // After navigating to a book, only the Book link carries --is-active.
        navigation.WaitForAssertion(() => Assert.Equal(["Book"], navigation.FindAll("a.cmp-navigation__link").Where(x => x.ClassList.Contains("--is-active")).Select(x => x.TextContent.Trim())));
    }
}
