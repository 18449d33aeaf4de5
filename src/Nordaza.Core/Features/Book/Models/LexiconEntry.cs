/*
 * Maps rows of the SQLite lexicon table to an immutable record whose strings default to empty, not
 * null.
 */
using Nordaza.Core.Shared.Attributes;
using Nordaza.Core.Shared.Constants;
using SQLite;

namespace Nordaza.Core.Features.Book.Models
{
    [Table("lexicon")]
    [Database(DataConstants.FEATURE_NORDAZA_TEXT)]
    public record LexiconEntry
    {
        [Column("LexiconId")] [PrimaryKey] [AutoIncrement] public int Id { get; init; }
        public string Common { get; init; } = "";
        public string Transliteration { get; init; } = "";
        /// <summary>
        /// Binds to the column spelled here, whatever the property is named.
        /// </summary>
        [Column("Pronounciation")]
        public string Pronunciation { get; init; } = "";
        public string Description { get; init; } = "";
    }
}
