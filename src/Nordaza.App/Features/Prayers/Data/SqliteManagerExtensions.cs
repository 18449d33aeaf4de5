/*
 * Finds the prayer for the present moment by turning the local time into day and time-of-day keys
 * and returning the first Prayer matching both, or null.
 */
using Nordaza.Core.Features.Prayers.Models;
using Nordaza.Core.Features.Prayers.Utility;
using Nordaza.App.Shared.Data;
using SQLite;

namespace Nordaza.App.Features.Prayers.Data;

internal static class SqliteManagerExtensions
{
    public static Task<Prayer?> GetDailyPrayerAsync(this SqliteManager<Prayer> manager)
    {
        // The time is read once so both keys describe the same instant.
        DateTime dt = DateTime.Now;
        string day = dt.AsPrayerDay();
        string time = dt.AsPrayerTimeOfDay();
        return manager.Query(async (AsyncTableQuery<Prayer> prayers) => await prayers.FirstOrDefaultAsync(prayer => (prayer.Day == day) && (prayer.TimeOfDay == time)));
    }
}
