/*
 * Labels a DateTime for prayers by its hour, either as a time-of-day bucket or as a weekday that
 * Friday 18:00 to Saturday 17:59 tags as Sabbath.
 */
using System;

namespace Nordaza.Core.Features.Prayers.Utility;

public static class DateTimeExtensions
{
    public const string MORNING = "Morning";
    public const string NOON = "Noon";
    public const string EVENING = "Evening";
    public const string SABBATH = "Shabbat";

    public static string AsPrayerTimeOfDay(this DateTime date)
    {
        var timeHour = date.Hour;
        // Hours 0 to 5 fall through to Evening, so 03:00 yields "Evening".
        return timeHour switch
        {
            < 12 and >= 6 => MORNING,
            < 18 and >= 12 => NOON,
            _ => EVENING,
        };
    }

    public static string AsPrayerDay(this DateTime date)
    {
        var day = date.DayOfWeek;
        var hour = date.Hour;

        // The guarded arms must precede the unguarded Friday/Saturday arm; Friday 19:00 fails the
        // first guard and yields "Friday (Shabbat)".
        return day switch
        {
            DayOfWeek.Friday when hour is < 18 => day.ToString(),
            DayOfWeek.Saturday when hour is >= 18 => day.ToString(),
            DayOfWeek.Friday or DayOfWeek.Saturday => $"{day} ({SABBATH})",
            _ => day.ToString(),
        };
    }
}
