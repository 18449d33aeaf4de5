/*
 * Loads one summary row per book from the thecepher table and keeps the list in a static cache, so
 * later calls and single-book lookups reuse the first result.
 */
namespace Nordaza.App.Features.Book.Data
{
    using Nordaza.App.Shared.Data;
    using Nordaza.Core.Features.Book.Models;

    internal static class SqliteManagerExtensions
    {
        /// <summary>
        /// Shared across all callers and set only once, then never refreshed.
        /// </summary>
        private static List<BookSummary>? CachedSummaries;

        public static async Task<List<BookSummary>> GetBookSummariesAsync(
            this SqliteManager<Text> nordaza)
        {
            if (CachedSummaries is not null)
            {
                return CachedSummaries;
            }

            // Counting distinct chapters among Verse=1 rows gives each book's chapter count, and
            // ORDER BY SortOrder supplies the sorted order AsSections expects.
            const string sql = """
                SELECT
                    CommonBook,
                    CommonSection,
                    Book,
                    Section,
                    COUNT(DISTINCT Chapter) AS Chapters
                FROM thecepher
                WHERE Verse=1
                GROUP BY
                    CommonBook,
                    CommonSection,
                    Book,
                    Section
                ORDER BY SortOrder
                """;

            CachedSummaries = await nordaza.Execute(
                connection => connection.QueryAsync<BookSummary>(sql)
            );

            return CachedSummaries;
        }

        /// <summary>
        /// First throws InvalidOperationException when no cached summary has that CommonBook.
        /// </summary>
        public static async Task<BookSummary> GetBookSummaryAsync(
            this SqliteManager<Text> nordaza,
            string commonBook)
            => (await GetBookSummariesAsync(nordaza)).First(x => x.CommonBook == commonBook);
    }
}
