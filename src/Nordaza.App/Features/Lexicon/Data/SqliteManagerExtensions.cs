/*
 * Queries the lexicon table by transliteration, with substring matches for related entries and
 * prefix matches for browsing by letter, each run through the manager's Execute.
 */
namespace Nordaza.App.Features.Lexicon.Data
{
    using Nordaza.App.Shared.Data;
    using Nordaza.Core.Features.Book.Models;

    public static class SqliteManagerExtensions
    {
        public static Task<List<LexiconEntry>> GetRelatedLexiconEntries(
            this SqliteManager<LexiconEntry> manager,
            string transliteration)
        {
            // Backticks in both the stored column and the argument become apostrophes, so a term
            // typed with either mark matches entries stored with the other.
            const string sql = """
                SELECT *
                FROM lexicon
                WHERE REPLACE(Transliteration, '`', '''') LIKE ('%' || ? || '%');
                """;

            transliteration = transliteration.Replace("`", "'");

            return manager.Execute(async (connection) =>
            {
                return await connection.QueryAsync<LexiconEntry>(
                    sql,
                    transliteration
                );
            });
        }

        public static Task<List<LexiconEntry>> GetLexiconEntriesByLetter(
            this SqliteManager<LexiconEntry> manager,
            string letter)
        {
            // The letter is used as a prefix pattern, so any % or _ inside it acts as a LIKE
            // wildcard.
            const string sql = """
                SELECT *
                FROM lexicon
                WHERE Transliteration LIKE (? || '%');
                """;

            return manager.Execute(async (connection) =>
            {
                return await connection.QueryAsync<LexiconEntry>(sql, letter);
            });
        }
    }
}
