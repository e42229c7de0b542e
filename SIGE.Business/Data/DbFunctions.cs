using System;

namespace SIGE.Business.Data
{
    /// <summary>Pieces of SQL text for date and time comparisons, written in the T-SQL the rest of the code uses.</summary>
    public static class DbFunctions
    {
        /// <summary>The date of the column is on or before the date (today when empty).</summary>
        public static string DataMenorOuIgual(string column, string date)
        {
            return "cast(" + column + " as date) <= " + (string.IsNullOrEmpty(date) ? "cast(getdate() as date)" : "cast('" + date + "' as date)") + " ";
        }

        /// <summary>The date of the column plus the days of the other column (T-SQL DATEADD).</summary>
        public static string AddDays(string column, string days)
        {
            return "DATEADD(d, coalesce(" + days + ", 0), " + column + ")";
        }

        /// <summary>Both are on the same day (date: a column or getdate()).</summary>
        public static string IsSameDate(string column, string date)
        {
            return "cast(" + column + " as date) = cast(" + date + " as date)";
        }

        /// <summary>The date of the column equals the date of the other expression (e.g. getdate()).</summary>
        public static string DataIgual(string column, string other)
        {
            return IsSameDate(column, other);
        }

        /// <summary>The time of day of time lies between the times of the columns start and end.</summary>
        public static string BetweenTime(DateTime time, string start, string end)
        {
            return "cast('" + time.ToString("HH:mm:ss") + "' as time) between cast(" + start + " as time) and cast(" + end + " as time)";
        }
    }
}
