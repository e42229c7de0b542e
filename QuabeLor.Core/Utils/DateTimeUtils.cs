using System;

namespace QuabeLor.Core.Utils
{
    public static class DateTimeUtils
    {
        /// <summary>The day of date at the time of day of time.</summary>
        public static DateTime MergeDateWithTime(DateTime date, DateTime time)
        {
            return date.Date + time.TimeOfDay;
        }

        /// <summary>The last day on or before date that falls on that weekday (the start of date's week, for Monday).</summary>
        public static DateTime FindLowestWeekday(DayOfWeek day, DateTime date)
        {
            return date.AddDays(-(((int)date.DayOfWeek - (int)day + 7) % 7));
        }

        /// <summary>The first day on or after date that falls on that weekday (the end of date's week, for Sunday).</summary>
        public static DateTime FindHighestWeekday(DayOfWeek day, DateTime date)
        {
            return date.AddDays(((int)day - (int)date.DayOfWeek + 7) % 7);
        }
    }
}
