/*
 * Maps a row of the Prayers table in the text database, pairing a day and time of day with
 * nullable Hebrew and English text.
 */
using SQLite;
using Nordaza.Core.Shared.Attributes;
using Nordaza.Core.Shared.Constants;


namespace Nordaza.Core.Features.Prayers.Models;

[Table("Prayers"), Database(DataConstants.FEATURE_NORDAZA_TEXT)]
public record Prayer
{
  [PrimaryKey, AutoIncrement, Column("PrayerId")]
  public int Id { get; init; }

  public string? Day { get; init; }

  public string? TimeOfDay { get; init; }

  public string? PrayerHebrew { get; init; }

  public string? PrayerEnglish { get; init; }
}
