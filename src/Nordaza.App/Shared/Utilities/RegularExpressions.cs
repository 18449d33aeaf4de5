/*
 * Source-generated regular expressions for cleaning text.
 */
using System.Text.RegularExpressions;

namespace Nordaza.App.Shared.Utilities;

public static partial class RegularExpressions
{
    [GeneratedRegex(@"[^\w\s-]")]
    public static partial Regex NonWordsRegex();

    /// <summary>
    /// Matches standalone words of one to four word or hyphen characters plus one trailing space.
    /// For example, "the big-cat" matches only "the ".
    /// </summary>
    [GeneratedRegex(@"(?<![\w-])[\w-]{1,4}(?=[^\w-]|$)\s?")]
    public static partial Regex ShortWordsRegex();

    [GeneratedRegex(@"\s{2,}")]
    public static partial Regex WhiteSpaceRegex();

    /// <summary>
    /// Matches the first word at the start or the last word at the end.
    /// </summary>
    [GeneratedRegex(@"(?:^\w+|\w+$)")]
    public static partial Regex TrailingWords();

    [GeneratedRegex(@"[^\w-]+")]
    public static partial Regex NonWords();
}
