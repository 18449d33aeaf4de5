/*
 * Gives each common book name a named compile-time constant whose text matches a common value in
 * BookNameConversions, so code can write CommonBook.JONAH instead of the string "JONAH" when
 * reading HebrewToCommon or indexing CommonToHebrew. Values are uppercase, and numbered books put
 * a digit and a space first, as in "1 SAMUEL"; any other spelling misses those ordinal lookups.
 */
namespace Nordaza.Core.Features.Book.Constants;

/// <summary>
/// Being const, each value is copied into the compiled code of every caller, so a change takes
/// effect there only after those callers are rebuilt. The order of the members and the blank-line
/// groups mean nothing to the compiler.
/// </summary>
public static class CommonBook {
    public const string GENESIS = "GENESIS";
    public const string EXODUS = "EXODUS";
    public const string LEVITICUS = "LEVITICUS";
    public const string NUMBERS = "NUMBERS";
    public const string DEUTERONOMY = "DEUTERONOMY";
    public const string JUBILEES = "JUBILEES";
    public const string ENOCH = "ENOCH";
    public const string JASHER = "JASHER";

    public const string JOSHUA = "JOSHUA";
    public const string JUDGES = "JUDGES";
    /// <summary>
    /// Ordinals are spelled out in the name and written as digits in the value, so SECOND_SAMUEL is
    /// "2 SAMUEL", the value of the Hebrew key "SHEMU'EL SHENIY".
    /// </summary>
    public const string FIRST_SAMUEL = "1 SAMUEL";
    public const string SECOND_SAMUEL = "2 SAMUEL";
    public const string FIRST_KINGS = "1 KINGS";
    public const string SECOND_KINGS = "2 KINGS";
    public const string ISAIAH = "ISAIAH";
    public const string JEREMIAH = "JEREMIAH";
    public const string EPISTLE_OF_JEREMIAH = "EPISTLE OF JEREMIAH";
    public const string EZEKIEL = "EZEKIEL";
    public const string TOBIT = "TOBIT";
    /// <summary>
    /// Spelled BARUK, matching the table entries and AdditionalBooks exactly.
    /// </summary>
    public const string FIRST_BARUK = "1 BARUK";
    public const string SECOND_BARUK = "2 BARUK";
    public const string PRAYER_OF_MANASSEH = "PRAYER OF MANASSEH";

    public const string HOSEA = "HOSEA";
    public const string JOEL = "JOEL";
    public const string AMOS = "AMOS";
    public const string OBADIAH = "OBADIAH";
    public const string JONAH = "JONAH";
    public const string MICAH = "MICAH";
    public const string NAHUM = "NAHUM";
    public const string HABAKKUK = "HABAKKUK";
    public const string ZEPHANIAH = "ZEPHANIAH";
    public const string HAGGAI = "HAGGAI";
    public const string ZECHARIAH = "ZECHARIAH";
    public const string MALACHI = "MALACHI";

    public const string PSALMS = "PSALMS";
    public const string PROVERBS = "PROVERBS";
    public const string JOB = "JOB";
    public const string WISDOM_OF_SOLOMON = "WISDOM OF SOLOMON";
    public const string ECCLESIASTICUS = "ECCLESIASTICUS";
    public const string SONG_OF_SOLOMON = "SONG OF SOLOMON";
    public const string RUTH = "RUTH";
    public const string LAMENTATIONS = "LAMENTATIONS";
    public const string ECCLESIASTES = "ECCLESIASTES";
    public const string ESTHER = "ESTHER";
    public const string ADDITIONS_TO_ESTHER = "ADDITIONS TO ESTHER";
    public const string JUDITH = "JUDITH";
    public const string FIRST_CHRONICLES = "1 CHRONICLES";
    public const string SECOND_CHRONICLES = "2 CHRONICLES";
    public const string DANIEL = "DANIEL";
    public const string PRAYER_OF_AZARIAH = "PRAYER OF AZARIAH";
    public const string SUSANNA = "SUSANNA";
    public const string BEL_AND_THE_DRAGON = "BEL AND THE DRAGON";
    public const string EZRA = "EZRA";
    /// <summary>
    /// NEHEMIAH is the only constant that is no value in HebrewToCommon: it exists only as an added
    /// key of CommonToHebrew, mapping to "EZRA V'NECHEMYAHU", and that key maps back to EZRA.
    /// </summary>
    public const string NEHEMIAH = "NEHEMIAH";
    public const string THIRD_EZRA = "3 EZRA";
    public const string FOURTH_EZRA = "4 EZRA";
    public const string FIRST_MACCABEES = "1 MACCABEES";
    public const string SECOND_MACCABEES = "2 MACCABEES";
    public const string THIRD_MACCABEES = "3 MACCABEES";
    public const string FOURTH_MACCABEES = "4 MACCABEES";

    public const string MATTHEW = "MATTHEW";
    public const string MARK = "MARK";
    public const string LUKE = "LUKE";
    public const string ACTS = "ACTS";
    public const string JAMES = "JAMES";
    public const string FIRST_PETER = "1 PETER";
    public const string SECOND_PETER = "2 PETER";
    public const string FIRST_TIMOTHY = "1 TIMOTHY";
    public const string TITUS = "TITUS";
    public const string FIRST_THESSALONIANS = "1 THESSALONIANS";
    public const string SECOND_THESSALONIANS = "2 THESSALONIANS";
    public const string ROMANS = "ROMANS";
    public const string GALATIANS = "GALATIANS";
    public const string SECOND_TIMOTHY = "2 TIMOTHY";
    public const string FIRST_CORINTHIANS = "1 CORINTHIANS";
    public const string SECOND_CORINTHIANS = "2 CORINTHIANS";
    public const string EPHESIANS = "EPHESIANS";
    public const string PHILIPPIANS = "PHILIPPIANS";
    public const string COLOSSIANS = "COLOSSIANS";
    public const string PHILEMON = "PHILEMON";
    public const string HEBREWS = "HEBREWS";
    public const string JOHN = "JOHN";
    public const string FIRST_JOHN = "1 JOHN";
    public const string SECOND_JOHN = "2 JOHN";
    public const string REVELATION = "REVELATION";
    /// <summary>
    /// JUDE and THIRD_JOHN sit at the end, apart from the other letters; this changes nothing,
    /// since constants are used by name.
    /// </summary>
    public const string JUDE = "JUDE";
    public const string THIRD_JOHN = "3 JOHN";
}
