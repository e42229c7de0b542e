using System;

namespace SIGE.Business.Data
{
    /// <summary>Pieces of SQL text for date and time comparisons, written in the T-SQL the rest of the code uses.</summary>
    public static class DbFunctions
    {
        /// <summary>The time of day of time lies between the times of the columns start and end.</summary>
        /// <summary>The date of the column equals the date of the other expression (e.g. getdate()).</summary>
        public static string DataIgual(string column, string other)
        {
            return "cast(" + column + " as date) = cast(" + other + " as date)";
        }

        public static string IsSameDate(string column, string other)
        {
            return DataIgual(column, other);
        }

        public static string BetweenTime(DateTime time, string start, string end)
        {
            return "cast('" + time.ToString("HH:mm:ss") + "' as time) between cast(" + start + " as time) and cast(" + end + " as time)";
        }
    }
}
