/*
 * Maps rows of the SQLite thecepher table to an immutable record: text keyed by book, chapter and
 * verse, plus section names, sort order and a lexicon field.
 */
using Nordaza.Core.Shared.Attributes;
using Nordaza.Core.Shared.Constants;
using SQLite;

namespace Nordaza.Core.Features.Book.Models
{
    [Table("thecepher")]
    [Database(DataConstants.FEATURE_NORDAZA_TEXT)]
    public record Text
    {
        /// <summary>
        /// Used as both property and column name; SQLite assigns the value on insert.
        /// </summary>
        [Column("TextId")]
        [PrimaryKey]
        [AutoIncrement]
        public int TextId { get; init; }
        public string Book { get; init; } = "";
        public uint Chapter { get; init; }
        public uint Verse { get; init; }
        public string NordazaText { get; init; } = "";
        public string CommonBook { get; init; } = "";
        public string Section { get; init; } = "";
        public string CommonSection { get; init; } = "";
        public int SortOrder { get; init; }
        public string Lexicon { get; init; } = "";
    }
}
