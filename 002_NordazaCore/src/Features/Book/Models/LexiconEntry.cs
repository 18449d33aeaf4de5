using Nordaza.Core.Shared.Attributes;
using SQLite;

namespace Nordaza.Core.Features.Book.Models
{
    [Table("lexicon")]
    [Database("text")]
    public record LexiconEntry
    {
        /// <summary>
        /// Maps to the LexiconId column; SQLite-net assigns the value on insert.
        /// </summary>
        [Column("LexiconId")] [PrimaryKey] [AutoIncrement] public required int Id { get; init; }
        public required string Common { get; init; } = "";
        public required string Transliteration { get; init; } = "";
        /// <summary>
        /// The table's column is spelled this way, so the attribute keeps the mapping.
        /// </summary>
        [Column("Pronounciation")]
        public required string Pronunciation { get; init; } = "";
        public required string Description { get; init; } = "";
    }
}
