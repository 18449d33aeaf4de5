/*
 * Record for one book: its names, its section names and its chapter count, filled by a grouped
 * query.
 */
namespace Nordaza.App.Features.Book.Data
{
    public record BookSummary
    {
        public string CommonBook { get; init; } = null!;

        public string CommonSection { get; init; } = null!;

        public string Book { get; init; } = null!;

        public string Section { get; init; } = null!;

        public int Chapters { get; init; } = 0;
    }
}
