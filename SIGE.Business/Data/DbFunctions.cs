using System;

namespace SIGE.Business.Data
{
    /// <summary>Pieces of SQL text for date and time comparisons, written in the T-SQL the rest of the code uses.</summary>
    public static class DbFunctions
    {
        /// <summary>column falls on the day of value (an SQL expression, e.g. "getdate()").</summary>
        public static string DataIgual(string column, string value)
        {
            return "cast(" + column + " as date) = cast(" + value + " as date)";
        }

        public static string IsSameDate(string column, string value)
        {
            return DataIgual(column, value);
        }

        /// <summary>column falls on or before the day of value (today when value is empty); ends in a blank.</summary>
        public static string DataMenorOuIgual(string column, string value)
        {
            return "cast(" + column + " as date) <= cast(" + (string.IsNullOrEmpty(value) ? "getdate()" : value) + " as date) ";
        }

        public static string AddDays(string column, string days)
        {
            return "dateadd(d, " + days + ", " + column + ")";
        }

        /// <summary>The time of day of time lies between the times of the columns start and end.</summary>
        public static string BetweenTime(DateTime time, string start, string end)
        {
            return "cast('" + time.ToString("HH:mm:ss") + "' as time) between cast(" + start + " as time) and cast(" + end + " as time)";
        }
    }
}
