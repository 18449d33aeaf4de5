/*
 * Extension methods over SqliteManager that read and delete bookmarks, load passages, search verse
 * text and step between books in a SQLite store. Each method builds SQL or a table query and hands
 * it to the manager's Query or Execute, which supplies the connection. Search is the only
 * composite path. It rewrites the query through SearchByLexicon and runs SearchSpecificTerm for
 * the original and any rewritten term. Each of those runs SearchByReference and
 * SearchByNordazaText side by side, and the results are merged. The methods keep no shared state
 * between calls.
 */
using Nordaza.App.Shared.Data;
using Nordaza.Core.Features.Book.Constants;
using Nordaza.Core.Features.Book.Models;
using Nordaza.Core.Features.Book.Models.Values;
using Nordaza.Core.Features.Notes.Models;

using SQLite;


using static Nordaza.App.Shared.Utilities.RegularExpressions;

namespace Nordaza.App.Features.Reader.Data;

public static class SqliteManagerExtensions
{
	public static Task<List<Bookmark>> GetBookmarks(this SqliteManager<Bookmark> manager, string commonBook, int chapter)
		=> manager.Query(new SqliteManagerQuery<Bookmark, List<Bookmark>>(
			table => table.Where(verse =>
				verse.CommonBook == commonBook
				&& verse.Chapter == chapter
			).ToListAsync()
		));

	/// <summary>
	/// Sorts in memory: chapter and verse first, then stable grouping by the book's position in
	/// SortedCommonBooks.Names, so order within a book survives; a book missing from that list gets
	/// index -1 and comes first.
	/// </summary>
	public static async Task<List<Bookmark>> GetAllBookmarks(this SqliteManager<Bookmark> manager) => (
		await manager.Query(new SqliteManagerQuery<Bookmark, List<Bookmark>>(
			table => table.ToListAsync()
		))
	)
	.OrderBy(x => x.Chapter)
	.ThenBy(x => x.Verse)
	.GroupBy(x => Array.IndexOf(SortedCommonBooks.Names, x.CommonBook.ToUpper()))
	.OrderBy(x => x.Key)
	.SelectMany(x=>x)
	.ToList();

	public static Task DeleteBookmark(this SqliteManager<Bookmark> manager, uint bookmarkid)
	{
		const string sql = "DELETE FROM bookmarks WHERE bookmarkid = ?";

		// The id is bound as a parameter; a missing id deletes nothing.
		return manager.Execute(async connection => await connection.ExecuteAsync(sql, bookmarkid));
	}

	public static async Task<List<Text>> GetPassage(this SqliteManager<Text> manager, NordazaPassage passage)
	{
		var (start, end, info) = passage;

		// The C# comparison below is written into the SQL text as True or False, not bound as a
		// parameter. The start verse bounds only the start chapter; across chapters, the end verse bounds
		// only the end chapter.
		var condition = info.IsFullChapter
			? $"""
				verse.{nameof(Text.CommonBook)} = {nameof(start)}.{nameof(start.CommonBook)} AND verse.{nameof(Text.Chapter)} = {nameof(start)}.{nameof(start.Chapter)}
				"""
			: $"""

				verse.{nameof(Text.CommonBook)} = {nameof(start)}.{nameof(start.CommonBook)}
				AND verse.{nameof(Text.Chapter)} >= COALESCE({nameof(start)}.{nameof(start.Chapter)}, 1)
				AND verse.{nameof(Text.Chapter)} < COALESCE(ending.{nameof(end.Chapter)}, 1)
				AND (verse.{nameof(Text.Chapter)} != COALESCE({nameof(start)}.{nameof(start.Chapter)}, 1) OR verse.{nameof(Text.Verse)} >= COALESCE({nameof(start)}.{nameof(start.Verse)}, 1))
				AND (
					{start.Chapter.GetValueOrDefault(1) == end.Chapter.GetValueOrDefault(1)}
					OR verse.{nameof(Text.Chapter)} != (ending.{nameof(end.Chapter)} - 1)
					OR verse.{nameof(Text.Verse)} < ending.{nameof(end.Verse)}
				)
				""";

		// Both CTEs are one-row tables cross-joined with every verse, so the condition can read
		// them by name. The ending row holds the end chapter and verse each plus one, so the
		// strict < comparisons include the end chapter and end verse.
		var sql = $"""

			WITH 
			    {nameof(start)} AS (SELECT ? AS {nameof(start.CommonBook)}, ? AS {nameof(start.Chapter)}, ? AS {nameof(start.Verse)}),
			    ending AS (SELECT ? AS {nameof(end.CommonBook)}, ? AS {nameof(end.Chapter)}, ? AS {nameof(end.Verse)})
			SELECT verse.*
			FROM thecepher verse, {nameof(start)}, ending
			WHERE {condition}
			ORDER BY {nameof(Text.SortOrder)}, {nameof(Text.Chapter)}, {nameof(Text.Verse)}

			""";

		// Worked example: start 3:5 and end 4:2 bind an ending row of 5 and 3. Chapters 3 and 4
		// pass the chapter range, chapter 3 keeps verses from 5 on, and chapter 4 keeps verses 1
		// and 2. The full-chapter condition reads only the start values.
		return await manager.Execute(async connection => await connection.QueryAsync<Text>(sql,
			start.CommonBook, start.Chapter, start.Verse, end.CommonBook, end.Chapter + 1, end.Verse + 1
		));
	}

	public static async Task<(List<Text> items, string? searchTerm)> Search(this SqliteManager<Text> manager, string query, string? book = null)
	{
		var tasks = new List<(string query, Task<List<Text>> task)>(1)
		{
			(query, SearchSpecificTerm(manager, query, book))
		};

		// The lexicon lookup is awaited while the first term search is already running.
		var lexiconString = await SearchByLexicon(manager, query);

		// A second search runs only when the lexicon rewrite changed the text.
		if (lexiconString != query)
			tasks.Add((lexiconString, SearchSpecificTerm(manager, lexiconString, book)));

		try
		{
			await Task.WhenAll(tasks.Select(x => x.task).ToArray());
		}
		catch (SQLiteException)
		{
			// A SQLite failure in any term search drops all results and reports the original query
			// as the term.
			return new(new List<Text>(), query);
		}

		// The term with the most hits is reported; OrderByDescending is stable, so on a tie the
		// original query, added first, wins.
		var searchTerm = tasks.OrderByDescending(x => x.task.Result.Count).FirstOrDefault().query;

		// Rows found by both terms are merged with Distinct, so duplicates are removed only as far
		// as Text's equality treats them as equal.
		var result = tasks
			.Select(x => x.task.Result)
			.SelectMany(x => x)
			.Distinct()
			.ToList();

		return new(result, searchTerm);
	}

	/// <summary>
	/// Runs the reference and text searches together. A SQLite error from either is caught here, so
	/// this method does not throw it at that point: reading that search's result below throws it
	/// to the caller as it is.
	/// </summary>
	static async Task<List<Text>> SearchSpecificTerm(this SqliteManager<Text> manager, string query, string? book)
	{
		var tasks = new Task<List<Text>>[]
		{
			manager.SearchByReference(query),
			manager.SearchByNordazaText(query, book)
		};

		try
		{
			await Task.WhenAll(tasks);
		}
		catch (SQLiteException)
		{
			// continue
		}

		// Reference matches come before text matches. GetResult on a faulted task rethrows its own
		// exception rather than an AggregateException.
		return tasks
			.Select(x => x.GetAwaiter().GetResult())
			.SelectMany(x => x)
			.ToList();
	}

	public static async Task<List<Text>> SearchByNordazaText(this SqliteManager<Text> manager, string query, string? book = null)
	{
		// Whatever NonWordsRegex matches is removed from the query, and that cleaned form is the
		// base for the looser patterns. In closeMatch, each _ lets LIKE accept exactly one extra
		// character before each space. In forgiving, the words must appear in order, with anything
		// between them.
		var clean = NonWordsRegex().Replace(query,"");
		var closeMatch = clean.Replace(" ", "_ ");
		var forgiving = clean.Replace(" ", "%");
		var trimmed = ShortWordsRegex().Replace(clean,"").Replace(" ", "%");

		// If dropping the ShortWordsRegex matches leaves fewer than 4 characters, the rank-4
		// pattern falls back to forgiving.
		if (trimmed.Length < 4)
			trimmed = forgiving;

		const string select = "SELECT tc.*";
		const string from = "FROM tc";

		// With no book, the filter is the literal true and binds no parameter.
		var bookCondition = book == null ? "true" : $"tc.{nameof(Text.CommonBook)}=?";

		// The CTE strips strong and em tags, so markup can't split a match, and the returned text
		// is tag-free. Each join attaches a row only if no better-ranked pattern matched it, so a
		// verse gets exactly one rank from 1 (raw query) to 4 (trimmed). Unmatched verses are
		// dropped, and results are ordered by rank, then TextId.
		var sql = $"""

			WITH tc AS (
			    SELECT tc.{nameof(Text.TextId)}, {nameof(Text.Book)}, {nameof(Text.Chapter)}, {nameof(Text.Verse)}, {nameof(Text.CommonBook)}, {nameof(Text.Section)}, {nameof(Text.CommonSection)}, {nameof(Text.SortOrder)}, {nameof(Text.Lexicon)},
			    REPLACE(REPLACE(REPLACE(REPLACE({nameof(Text.NordazaText)}, '<strong>', ''), '</strong>', ''), '<em>', ''), '</em>', '') AS '{nameof(Text.NordazaText)}'
			    FROM thecepher tc
				WHERE {bookCondition}
			)
			{select}
			{from}
			LEFT JOIN (
			    SELECT p1.{nameof(Text.TextId)}, 1 AS Rank
			    FROM tc p1
			    WHERE p1.{nameof(Text.NordazaText)} LIKE ('%' || ? || '%')
			) p1 ON tc.{nameof(Text.TextId)} = p1.{nameof(Text.TextId)}
			LEFT JOIN (
			    SELECT p2.{nameof(Text.TextId)}, 2 AS Rank
			    FROM tc p2
			    WHERE (
			        p2.{nameof(Text.NordazaText)} LIKE '%' || ? || '%'
			        OR p2.{nameof(Text.NordazaText)} LIKE '%' || ? || '%'
			    )
			) p2 ON p1.{nameof(Text.TextId)} IS NULL AND tc.{nameof(Text.TextId)} = p2.{nameof(Text.TextId)}
			LEFT JOIN (
			    SELECT p3.{nameof(Text.TextId)}, 3 AS Rank
			    FROM tc p3
			    WHERE p3.{nameof(Text.NordazaText)} LIKE '%' || ? || '%'
			) p3 ON COALESCE(p1.{nameof(Text.TextId)}, p2.{nameof(Text.TextId)}) IS NULL AND tc.{nameof(Text.TextId)} = p3.{nameof(Text.TextId)}
			LEFT JOIN (
			    SELECT p4.{nameof(Text.TextId)}, 4 as Rank
			    FROM tc p4
			    WHERE p4.{nameof(Text.NordazaText)} LIKE '%' || ? || '%'
			) p4 ON COALESCE(p1.{nameof(Text.TextId)}, p2.{nameof(Text.TextId)}, p3.{nameof(Text.TextId)}) IS NULL AND tc.{nameof(Text.TextId)} = p4.{nameof(Text.TextId)}
			WHERE (
			    {bookCondition}
			    AND tc.{nameof(Text.TextId)} IS NOT NULL
			    AND COALESCE(p1.{nameof(Text.TextId)}, p2.{nameof(Text.TextId)}, p3.{nameof(Text.TextId)}, p4.{nameof(Text.TextId)}) IS NOT NULL
			)
			GROUP BY tc.{nameof(Text.TextId)}, {nameof(Text.NordazaText)}, {nameof(Text.CommonBook)}, {nameof(Text.CommonSection)}, {nameof(Text.Book)}, {nameof(Text.Section)}, {nameof(Text.Chapter)}, {nameof(Text.Verse)}, {nameof(Text.SortOrder)}, {nameof(Text.Lexicon)}
			ORDER BY COALESCE(p1.Rank, p2.Rank, p3.Rank, p4.Rank), tc.{nameof(Text.TextId)}

			""";

		// Placeholders run CTE filter, p1, p2 twice, p3, p4 and the final filter, so book goes
		// first and last.
		var parameters = new List<object> { query, clean, closeMatch, forgiving, trimmed };
		if (book != null)
		{
			parameters.Insert(0, book);
			parameters.Add(book);
		}

		return await manager.Execute(async connection => await connection.QueryAsync<Text>(sql, parameters.ToArray()));
	}

	public static Task<List<Text>> SearchByReference(this SqliteManager<Text> manager, string reference) => manager.Execute(async connection =>
	{
		// Upper-casing, trimming and collapsing whitespace turns input such as " genesis  3 " into
		// "GENESIS 3".
		var search = WhiteSpaceRegex().Replace(reference.ToUpper().Trim()," ");

		// Each row builds the LIKE pattern from its own columns. "BOOK C:V" matches that verse,
		// "BOOK C" matches verse 1 of the chapter, and a bare book name matches its 1:1.
		var sql =
			$"""

			WITH search AS (SELECT ? AS text)
			SELECT thecepher.*
			FROM thecepher, search
			WHERE (
				search.text LIKE ({nameof(Text.CommonBook)} || ' ' || {nameof(Text.Chapter)} || ':' || {nameof(Text.Verse)})
				OR ({nameof(Text.Verse)}=1 AND (search.text LIKE ({nameof(Text.CommonBook)} || ' ' || {nameof(Text.Chapter)})))
				OR ({nameof(Text.Verse)}=1 AND {nameof(Text.Chapter)} = 1 AND search.text LIKE {nameof(Text.CommonBook)})
			);
			""";

		return await connection.QueryAsync<Text>(sql, search);
	});

	public static async Task<string> SearchByLexicon(this SqliteManager<Text> manager, string searchTerm)
	{

		// An empty separator array splits on whitespace, and each word gets its own OR'd LIKE
		// placeholder.
		var splitWords = searchTerm.Split([]);
		var whereParams = string.Join(" OR ", Enumerable.Repeat("(Common Like ?)", splitWords.Length));
		var sql = $"SELECT * FROM lexicon WHERE " + whereParams;

		return await manager.Execute(async connection =>
		{
			var lexicon = await connection.QueryAsync<LexiconEntry>(sql, splitWords);

			// Only the first comma-separated transliteration is used. Longer Common entries are
			// replaced first, so a phrase wins over a shorter word inside it. For example, Common
			// "ab" with transliteration "xy, z" turns "ab cd" into "xy cd".
			var lexiconEntries = lexicon
				.Select(x => x with { Transliteration = x.Transliteration.Split(",")[0].Trim() })
				.OrderByDescending(x => x.Common.Length);

			foreach (var entry in lexiconEntries)
			{
				// Replacement ignores case, and backticks become apostrophes. With no matching
				// entries, the input comes back unchanged.
				searchTerm = searchTerm.Replace(entry.Common, entry.Transliteration.Replace("`", "'"), StringComparison.InvariantCultureIgnoreCase);
			}

			return searchTerm;
		});
	}

	public static async Task<string?> GetNextBook(this SqliteManager<Text> manager, string commonBook)
	{
		// Relies on consecutive books having SortOrder values exactly one apart. For an unknown
		// book the subquery yields NULL, and no row matches.
		var sql =
			$"""

			SELECT DISTINCT {nameof(Text.CommonBook)}
			FROM thecepher
			WHERE {nameof(Text.SortOrder)} = (SELECT DISTINCT {nameof(Text.SortOrder)} FROM thecepher WHERE {nameof(Text.CommonBook)} = ?) + 1

			""";

		return await manager.Execute(connection => connection.ExecuteScalarAsync<string>(sql, commonBook));
	}

	public static async Task<string> GetPreviousBook(this SqliteManager<Text> manager, string commonBook)
	{
		// The mirror of GetNextBook, looking one SortOrder lower.
		var sql =
			$"""

			SELECT DISTINCT {nameof(Text.CommonBook)}
			FROM thecepher
			WHERE {nameof(Text.SortOrder)} = (SELECT DISTINCT {nameof(Text.SortOrder)} FROM thecepher WHERE {nameof(Text.CommonBook)} = ?) - 1

			""";

		return await manager.Execute(connection => connection.ExecuteScalarAsync<string>(sql, commonBook));
	}

	public static Task<uint> CountChapters(this SqliteManager<Text> manager, string commonBook)
	{
		// Counts distinct chapter numbers, so an unknown book gives 0.
		const string sql = $"""

			SELECT COUNT(DISTINCT chapter)
			FROM thecepher
			WHERE CommonBook = ?

			""";

		return manager.Execute(connection => connection.ExecuteScalarAsync<uint>(sql, commonBook));
	}
}
