/*
 * Defines two immutable sqlite-net row records tagged for the notes database: Bookmark, a book,
 * chapter and verse position with a text id, and Event, a typed entry with a Synced flag.
 */
using SQLite;
using Nordaza.Core.Shared.Attributes;
using Nordaza.Core.Shared.Constants;

namespace Nordaza.Core.Features.Notes.Models;

[Table("Bookmarks"), Database(DataConstants.FEATURE_NOTES)]
public record Bookmark
{
    /// <summary>
    /// Id is stored in the BookmarkId column, and AutoIncrement lets SQLite assign it on insert.
    /// </summary>
    [PrimaryKey, AutoIncrement, Column("BookmarkId")]
    public uint Id { get; init; }

    public string CommonBook { get; init; } = "";

    public uint Chapter { get; init; } = 0;

    public uint Verse { get; init; } = 0;

    public uint TextId { get; init; } = 0;
}


[Table("events"), Database(DataConstants.FEATURE_NOTES)]
public record Event
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; init; }

    public string? Type { get; init; }

    public int ResourceId { get; init; }

    public string? Data { get; init; }

    public string? CreatedAt { get; init; }

    public bool Synced { get; init; }
}
