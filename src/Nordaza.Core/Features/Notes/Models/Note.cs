/*
 * Maps a row of the Notes table, tied to a book, chapter and verse; being an init-only record,
 * edits produce new copies.
 */
using SQLite;
using Nordaza.Core.Shared.Attributes;
using Nordaza.Core.Shared.Constants;

namespace Nordaza.Core.Features.Notes.Models;

[Table("Notes"), Database(DataConstants.FEATURE_NOTES)]
public record Note
{
    [PrimaryKey, AutoIncrement, Column("NotesId")]
    public uint Id { get; init; }

    public string NoteText { get; init; } = "";

    public uint HighlightColor { get; init; } = 0;
    /// <summary>
    /// DateAdded is plain text, not a DateTime, so its format is whatever callers write.
    /// </summary>
    public string DateAdded { get; init; } = "";

    public string CommonBook { get; init; } = "";

    public uint Chapter { get; init; } = 0;

    public uint Verse { get; init; } = 0;

    public uint SelectedVerses { get; init; } = 1;
}
