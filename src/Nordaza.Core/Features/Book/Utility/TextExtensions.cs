/*
 * Renders verse Text records as HTML for display. ToMarkup produces one paragraph per verse, with
 * an optional number prefix, lexicon terms wrapped in data-lexicon spans, and optional
 * highlighting. ChapterToMarkup joins those paragraphs, while ChapterToMarkupFluid flows verses
 * together inline.
 */
using System.Text;
using System.Text.RegularExpressions;
using Nordaza.Core.Features.Book.Models;

namespace Nordaza.Core.Features.Book.Utility;


public static class TextExtensions
{


    /// <summary>
    /// Converts the verses to a markup string.
    /// </summary>
    /// <param name="verses">The list of verses.</param>
    /// <param name="includeVerseNumber">Whether to prefix verse number or not.</param>
    /// <returns>A markup string.</returns>
    public static string ChapterToMarkup(this IEnumerable<Text> verses, bool includeVerseNumber = false)
    {
        // Verse paragraphs are appended with no separator, and chapter numbers and highlighting
        // stay off; an empty sequence yields an empty string.
        return verses.Aggregate(new StringBuilder(), (paragraph, verse) => paragraph.Append(verse.ToMarkup(includeVerseNumber)))
            .ToString();
    }

    public static string ToMarkup(this Text verse, bool includeVerseNumber = false, bool includeChapterNumber = false,  int highlightColor = -1)
    {

        var book = verse.CommonBook.ToLower().Replace(' ','_');
        // For example, CommonBook "Song One", chapter 2, verse 5 gives the id "xsong_one-2-5".
        var idprefix = $"x{book}-{verse.Chapter}-{verse.Verse}";
        var preSpan = "";
        // Both flags give an italic "2:5" superscript, while the verse flag alone gives a bold
        // verse number. The chapter flag alone adds nothing.
        if (includeChapterNumber & includeVerseNumber)
        {
            preSpan = $"<sup style=\"font-style: italic\">{verse.Chapter}:{verse.Verse}</sup>";
        }
        else if (includeVerseNumber)
        {
            preSpan = $"<sup><b>{verse.Verse}</b></sup>";

        }

        // Terms are escaped so they match literally and sorted longest first, so the alternation
        // prefers a whole phrase over a shorter term that starts it.
        var lexes = verse.Lexicon.Replace("`", "'")
                .Split(",")
                .Select(x => Regex.Escape(x.Trim()))
                    .OrderByDescending(x => x.Length)
                    .Where(x => x.Length > 0)
                    .ToList()
                ;

        var htmlText = verse.NordazaText.Trim().Replace("`", "'");
        // An empty list would make the pattern "()", which matches at every position.
        if (lexes.Count != 0)
        {


            var pattern = @$"({string.Join("|", lexes)})";

            htmlText = Regex.Replace(htmlText, pattern, "<span data-lexicon=\"$1\">$1</span>");
        }

        // The value -1 means no highlight; any other value becomes a class suffix, so 3 gives
        // highlightTxt3.
        if(highlightColor == -1)
        {
           return  $"<p id=\"{idprefix}\"><span style=\"line-height: 1em\" >{preSpan} {htmlText}</span></p>";
        }
        return $"<p id=\"{idprefix}\"><mark style=\"line-height: 1em\" class=\"highlightTxt{highlightColor}\">{preSpan} {htmlText}</mark></p>";

    }
    /// <summary>
    /// Converts the verses to a markup string.
    /// </summary>
    /// <param name="verses">The list of verses.</param>
    /// <param name="includeVerseNumber">Whether to prefix verse number or not.</param>
    /// <returns>A markup string.</returns>
    public static string ChapterToMarkupFluid(this IEnumerable<Text> verses, bool includeVerseNumber = false)
    {
        return verses.Aggregate(new StringBuilder(), (paragraph, verse) =>
        {
            var book = verse.CommonBook.ToLower().Replace(' ','_');
            // A leading space marks a paragraph start. Opened paragraphs are closed afterwards by
            // replacing "span><p" with "span></p><p".
            return paragraph
            .Append($"{(verse.NordazaText.StartsWith(' ') ? "<p>" : "")}{(includeVerseNumber ? $"<sup><b>{verse.Verse}</b></sup>" : "")}<span id=\"x{book}-{verse.Chapter}-{verse.Verse}\">{verse.NordazaText.TrimStart()}</span>");
        })
            .Replace("span><p", "span></p><p")
            .ToString();
    }
}
