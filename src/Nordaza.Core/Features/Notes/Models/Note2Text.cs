/*
 * Join row in the notes2Text table that links a note, by NotesId, to a text id, with its selected
 * text and verse.
 */
using SQLite;
using Nordaza.Core.Shared.Attributes;
using Nordaza.Core.Shared.Constants;

namespace Nordaza.Core.Features.Notes.Models;

[Table("notes2Text"), Database(DataConstants.FEATURE_NOTES)]
public record Note2Text
{
    [PrimaryKey, AutoIncrement, Column("Notes2TextId")]
    public int Id { get; init; }

    public int NotesId { get; init; }

    public int TextId { get; init; }

    public string SelectedText { get; init; } = "";

    public int Verse { get; init; }
}
