/*
 * Checks the core rules directly, with no app running: the prayer day and time-of-day extensions
 * on DateTime, the Hebrew and common book name tables, and the HTML that verses become. The
 * expected strings pin down the anchors, lexicon spans and paragraph breaks.
 */
using Nordaza.Core.Features.Book.Constants;
using Nordaza.Core.Features.Book.Models;
using Nordaza.Core.Features.Book.Utility;
using Nordaza.Core.Features.Prayers.Utility;

namespace Nordaza.Tests;

/// <summary>
/// Prayer times, book names and verse markup.
/// </summary>
public class CoreRuleTests
{
    /// <summary>
    /// Every verse sits in Song of Solomon 2, so anchors read xsong_of_solomon-2-N: the common name
    /// lower-cased, with an underscore for each space.
    /// </summary>
    static Text Verse(uint verse, string text, string lexicon = "") => new()
    {
        Book = "SHIYR HASHIYRIYM", CommonBook = "SONG OF SOLOMON", Chapter = 2, Verse = verse, NordazaText = text, Lexicon = lexicon,
    };

    [Fact]
    public void ShabbatRunsFromFridayEveningToSaturdayEvening()
    {
        Assert.Equal("Friday", new DateTime(2026, 12, 11, 17, 59, 0).AsPrayerDay());
        // The switch is at 18:00: Friday 17:59 is plain, Friday 18:00 starts Shabbat, and Saturday
        // 18:00 ends it.
        Assert.Equal("Friday (Shabbat)", new DateTime(2026, 12, 11, 18, 0, 0).AsPrayerDay());
        Assert.Equal("Saturday (Shabbat)", new DateTime(2026, 12, 12, 17, 59, 0).AsPrayerDay());
        Assert.Equal("Saturday", new DateTime(2026, 12, 12, 18, 0, 0).AsPrayerDay());
        Assert.Equal("Sunday", new DateTime(2026, 12, 13, 19, 0, 0).AsPrayerDay());
    }

    [Fact]
    public void TimesOfDaySplitAtSixNoonAndSix()
    {
        // Each boundary hour goes to the later period: 6 is Morning, 12 is Noon and 18 is Evening,
        // while 3 is still Evening.
        Assert.Equal(["Evening", "Morning", "Morning", "Noon", "Noon", "Evening"],
            new[] { 3, 6, 11, 12, 17, 18 }.Select(hour => new DateTime(2026, 12, 13, hour, 0, 0).AsPrayerTimeOfDay()));
    }

    [Fact]
    public void BookNamesConvertBothWaysAndNehemiahComesBackAsEzra()
    {
        Assert.Equal("GENESIS", BookNameConversions.HebrewToCommon["BERE'SHIYTH"]);
        Assert.Equal("MAL`AKIY", BookNameConversions.CommonToHebrew["MALACHI"]);
        // Nehemiah's Hebrew name maps back to EZRA, so this round trip does not return NEHEMIAH.
        Assert.Equal("EZRA", BookNameConversions.HebrewToCommon[BookNameConversions.CommonToHebrew["NEHEMIAH"]]);
    }

    [Fact]
    public void VerseMarkupAnchorsNumbersAndMarksLexiconTerms()
    {
        var verse = Verse(4, " He brought me to the house of yayin`s banner.", "yayin's, ya");

        // The backtick in yayin`s comes out as an apostrophe inside a data-lexicon span. The
        // shorter term ya, though it sits inside yayin's, gets no span of its own.
        Assert.Equal("<p id=\"xsong_of_solomon-2-4\"><span style=\"line-height: 1em\" ><sup><b>4</b></sup> He brought me to the house of <span data-lexicon=\"yayin's\">yayin's</span> banner.</span></p>",
            verse.ToMarkup(true));
        Assert.StartsWith("<p id=\"xsong_of_solomon-2-4\"><mark style=\"line-height: 1em\" class=\"highlightTxt3\"><sup style=\"font-style: italic\">2:4</sup> ", verse.ToMarkup(true, true, 3));
        Assert.Equal(verse.ToMarkup() + Verse(5, "Stay me.").ToMarkup(), new[] { verse, Verse(5, "Stay me.") }.ChapterToMarkup());
    }

    [Fact]
    public void FluidMarkupOpensAParagraphWhereAVerseStartsWithASpace()
    {
        // The leading space of verse 2 closes the paragraph and opens another, and the space
        // itself is dropped from the span.
        var markup = new[] { Verse(1, "One."), Verse(2, " Two."), Verse(3, "Three.") }.ChapterToMarkupFluid(true);

        Assert.Equal("<sup><b>1</b></sup><span id=\"xsong_of_solomon-2-1\">One.</span></p><p><sup><b>2</b></sup><span id=\"xsong_of_solomon-2-2\">Two.</span><sup><b>3</b></sup><span id=\"xsong_of_solomon-2-3\">Three.</span>", markup);
    }
}
