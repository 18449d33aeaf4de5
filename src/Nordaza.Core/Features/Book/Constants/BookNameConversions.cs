/*
 * Maps book names between a Hebrew transliterated form and a common English form in both
 * directions, and marks which common names belong to an extra group of books. All three
 * collections are built once when the class is first used and are frozen, so they are read-only
 * and tuned for lookup. Keys are uppercase and use the default ordinal, case-sensitive comparer,
 * so callers must uppercase input first: "YONAH" finds "JONAH" but "Yonah" does not.
 * CommonToHebrew is derived from HebrewToCommon, so the two tables must be edited together.
 */
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;

namespace Nordaza.Core.Features.Book.Constants;

/// <summary>
/// Static initializers run in the order written, so CommonToHebrew must stay below HebrewToCommon;
/// placed above it, it would read a null table and fail the type's initialization. A duplicate key
/// in HebrewToCommon, or a common name used twice as a value, also throws during initialization and
/// makes every member unusable. The extra NEHEMIAH pair works only because no entry already has
/// that value; Union compares whole key-value pairs, so a second value for an existing key would
/// reach ToFrozenDictionary and throw. Lookups do not round-trip: both EZRA and NEHEMIAH map to
/// "EZRA V'NECHEMYAHU", which maps back only to EZRA.
/// </summary>
public static class BookNameConversions {
    /// <summary>
    /// Holds 21 common names, each also a value in HebrewToCommon, so a name got from that table
    /// can be tested here directly; a repeated entry would be dropped silently by the HashSet.
    /// </summary>
    public static readonly FrozenSet<string> AdditionalBooks = new HashSet<string>() {
        "JUBILEES",
        "ENOCH",
        "JASHER",
        "1 BARUK",
        "2 BARUK",
        "1 MACCABEES",
        "2 MACCABEES",
        "3 MACCABEES",
        "4 MACCABEES",
        "EPISTLE OF JEREMIAH",
        "TOBIT",
        "WISDOM OF SOLOMON",
        "ECCLESIASTICUS",
        "ADDITIONS TO ESTHER",
        "JUDITH",
        "PRAYER OF MANASSEH",
        "PRAYER OF AZARIAH",
        "SUSANNA",
        "BEL AND THE DRAGON",
        "3 EZRA",
        "4 EZRA"
    }.ToFrozenSet();

    // Lookup table from Hebrew to common book names
    public static readonly FrozenDictionary<string, string> HebrewToCommon = new Dictionary<string, string>() {
        { "BERE'SHIYTH", "GENESIS" },
        { "SHEMOTH", "EXODUS" },
        { "VAYIQRA", "LEVITICUS" },
        { "BEMIDBAR", "NUMBERS" },
        { "DEVARIYM", "DEUTERONOMY" },
        { "YOVHELIYM", "JUBILEES" },
        { "CHANOK", "ENOCH" },
        { "YASHAR", "JASHER" },
        { "YAHUSHA", "JOSHUA" },
        { "SHOFETIYM", "JUDGES" },
        { "SHEMU'EL RI'SHON", "1 SAMUEL" },
        { "SHEMU'EL SHENIY", "2 SAMUEL" },
        { "MELEKIYM RI'SHON", "1 KINGS" },
        { "MELEKIYM SHENIY", "2 KINGS" },
        { "YESHA'YAHU", "ISAIAH" },
        { "YIRMEYAHU", "JEREMIAH" },
        { "NORDAZA YIRMEYAHU", "EPISTLE OF JEREMIAH" },
        { "YECHEZQ'EL", "EZEKIEL" },
        { "TOVIYAHU", "TOBIT" },
        { "BARUK RI'SHON", "1 BARUK" },
        { "BARUK SHENIY", "2 BARUK" },
        { "HUSHA", "HOSEA" },
        { "YO'EL", "JOEL" },
        { "AMOC", "AMOS" },
        { "OVADYAHU", "OBADIAH" },
        { "YONAH", "JONAH" },
        { "MIYKAH", "MICAH" },
        { "NACHUM", "NAHUM" },
        { "CHABAQQUQ", "HABAKKUK" },
        { "TSEPHANYAHU", "ZEPHANIAH" },
        { "CHAGGAI", "HAGGAI" },
        { "ZAKARYAHU", "ZECHARIAH" },
        { "MAL`AKIY", "MALACHI" },
        { "TEHILLIYM", "PSALMS" },
        { "MISHLEI", "PROVERBS" },
        { "IYOV", "JOB" },
        { "CHOKMAH SHALOMAH", "WISDOM OF SOLOMON" },
        { "SIRACH", "ECCLESIASTICUS" },
        { "SHIYR HASHIYRIYM", "SONG OF SOLOMON" },
        { "RUTH", "RUTH" },
        { "QIYNAH", "LAMENTATIONS" },
        { "QOHELETH", "ECCLESIASTES" },
        { "ECTER", "ESTHER" },
        { "HADACCAH", "ADDITIONS TO ESTHER" },
        { "YAHUDITH", "JUDITH" },
        { "DIVREI HAYAMIYM RI'SHON", "1 CHRONICLES" },
        { "DIVREI HAYAMIYM SHENIY", "2 CHRONICLES" },
        { "TEPHILLAH MENASHSHEH", "PRAYER OF MANASSEH" },
        { "DANIY'EL", "DANIEL" },
        { "TEPHILLAH AZARYAHU", "PRAYER OF AZARIAH" },
        { "SHUSHANAH", "SUSANNA" },
        { "BA`AL AND THE DRAGON", "BEL AND THE DRAGON" },
        { "EZRA V'NECHEMYAHU", "EZRA" },
        { "EZRA SHELIYSHIY", "3 EZRA" },
        { "EZRA REVIY`IY", "4 EZRA" },
        { "MAKKABIYM RI'SHON", "1 MACCABEES" },
        { "MAKKABIYM SHENIY", "2 MACCABEES" },
        { "MAKKABIYM SHELIYSHIY", "3 MACCABEES" },
        { "MAKKABIYM REVIY`IY", "4 MACCABEES" },
        { "MATTITHYAHU", "MATTHEW" },
        { "MARQUS", "MARK" },
        { "LUQAS", "LUKE" },
        { "MA'ASIYM", "ACTS" },
        { "YA`AQOV", "JAMES" },
        { "KEPHA RI'SHON", "1 PETER" },
        { "KEPHA SHENIY", "2 PETER" },
        { "YAHUDAH", "JUDE" },
        { "TIMOTHEUS RI'SHON", "1 TIMOTHY" },
        { "TITUS", "TITUS" },
        { "TASLONIQIYM RI'SHON", "1 THESSALONIANS" },
        { "TASLONIQIYM SHENIY", "2 THESSALONIANS" },
        { "ROMAIYM", "ROMANS" },
        { "GALATIYM", "GALATIANS" },
        { "TIMOTHEUS SHENIY", "2 TIMOTHY" },
        { "QORINTIYM RI'SHON", "1 CORINTHIANS" },
        { "QORINTIYM SHENIY", "2 CORINTHIANS" },
        { "EPH'SIYM", "EPHESIANS" },
        { "PHILIPPIYM", "PHILIPPIANS" },
        { "QOLASIYM", "COLOSSIANS" },
        { "PHILEMON", "PHILEMON" },
        { "IVRIYM", "HEBREWS" },
        { "YOCHANON", "JOHN" },
        { "YOCHANON RI'SHON", "1 JOHN" },
        { "YOCHANON SHENIY", "2 JOHN" },
        { "YOCHANON SHELIYSHIY", "3 JOHN" },
        { "CHIZAYON", "REVELATION" },
    }.ToFrozenDictionary();

    // Lookup table from common to Hebrew book names
    public static FrozenDictionary<string, string> CommonToHebrew { get;} =
        HebrewToCommon.ToDictionary(x => x.Value, x => x.Key)
                      .Union(new Dictionary<string, string>() {
                        { "NEHEMIAH", "EZRA V'NECHEMYAHU" },
                      })
                      .ToFrozenDictionary();
}
