using Nordaza.Core.Shared.Attributes;
using SQLite;

namespace Nordaza.Core.Features.Book.Models
{
    [Table("thecepher")]
    [Database("text")]
    public record Text
    {
        /// <summary>
        /// The key column is named TextId, not Id, and is filled on insert.
        /// </summary>
        [Column("TextId")]
        [PrimaryKey]
        [AutoIncrement]
        public required int Id { get; init; }
        public required string Book { get; init; } = "";
        /// <summary>
        /// Unsigned, so chapter and verse numbers can never be negative.
        /// </summary>
        public required uint Chapter { get; init; }
        public required uint Verse { get; init; }
        public required string NordazaText { get; init; } = "";
        public required string CommonBook { get; init; } = "";
        public required string Section { get; init; } = "";
        public required string CommonSection { get; init; } = "";
        public required int SortOrder { get; init; }
        public required string Lexicon { get; init; } = "";
    }
}
