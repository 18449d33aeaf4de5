/*
 * Maps rows of the Notes table to an immutable record, and adds a query on the note manager that
 * returns every row whose highlightColor equals the given value.
 */
namespace Nordaza.App.Features.Notes.Data;

using Nordaza.Core.Shared.Attributes;
using Nordaza.Core.Shared.Constants;
using Nordaza.App.Shared.Data;
using Core.Features.Notes.Models;
using SQLite;

[Database(DataConstants.FEATURE_NOTES)]
public record class NotesExt
{
    public int Id { get; init; }
    public string NoteText { get; init; } = "";
    public int HighlightColor { get; init; }
    public string DateAdded { get; init; } = "";
    public string CommonBook { get; init; } = "";
    public int Chapter { get; init; }
    public int Verse { get; init; }
    public int TextId { get; init; }
    public string SelectedText { get; init; } = "";
    public int Verse2 { get; init; }
    /// <summary>
    /// A new record defaults to one selected verse, while the other numeric fields default to 0.
    /// </summary>
    public uint SelectedVerses { get; init; } = 1;
    public string Lexicon { get; init; } = "";
}

public static class SqliteManagerExtensions
{
    public static Task<List<NotesExt>> GetNotesBySection(this SqliteManager<Note> manager, int highlightcolor)
    {
        // QueryAsync binds the ? placeholder to highlightcolor as a parameter instead of splicing
        // it into the SQL text.
        string sql = @"SELECT * FROM Notes WHERE highlightColor=?";
        return manager.Execute(async (connection) => await connection.QueryAsync<NotesExt>(sql, highlightcolor));
    }
}
