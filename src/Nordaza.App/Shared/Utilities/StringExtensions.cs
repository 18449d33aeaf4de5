/*
 * HTML snippet helpers: MatchingSubstring encodes text, marks search words and shortens long
 * results; ToTitleCase recapitalises words.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components;

namespace Nordaza.App.Shared.Utilities;

public static class StringExtensions
{
  /// <summary>
  /// The string is wrapped as-is and is not encoded, so any markup in it renders as HTML.
  /// </summary>
  public static MarkupString AsHtml(this string markdown) => new(markdown);

  public static string MatchingSubstring(this string text, string search, int length)
  {
    // A blank search falls back to the encoded first length characters; a match returns the whole
    // highlighted text.
    var substring = text.TryMatchingSubstring(search, out var result) ? result : WebUtility.HtmlEncode(text[..Math.Min(text.Length, length)]);
    // For example, with length 100, results under 92 characters are kept; longer ones have the
    // TrailingWords match replaced by "...".
    return substring.Length < length - 8 ? substring : RegularExpressions.TrailingWords().Replace(substring, "...");
  }

  static bool TryMatchingSubstring(this string text, string search, out string substring)
  {
    substring = null;
    search = search.Trim();
    if (search.Length == 0)
    {
      return false;
    }

    var splitSearch = search.Split(Array.Empty<char>(), StringSplitOptions.RemoveEmptyEntries);
    // The capturing group keeps matched words as separate pieces, so each piece equal to a search
    // word, ignoring case, gets its own mark tags.
    substring = string.Concat(
      new Regex("(" + string.Join('|', splitSearch.Select(Regex.Escape)) + ")", RegexOptions.IgnoreCase)
      .Split(text)
      .Where(x => x.Length > 0)
      .Select(x =>
      {
        var encoded = WebUtility.HtmlEncode(x);
        return splitSearch.Any(s => x.Equals(s, StringComparison.OrdinalIgnoreCase)) ? "<mark>" + encoded + "</mark>" : encoded;
      })
    );
    return true;
  }

  public static string ToTitleCase(this string text)
  {
    var texts = text
      .Split(Array.Empty<char>())
      .Select(x => x.Length == 0 ? "" : x[0].ToString().ToUpper() + x[1..].ToLower());
    return string.Join(" ", texts);
  }
}
