using System;

namespace SIGE.Business.Data
{
    /// <summary>Pieces of SQL text for date and time comparisons, written in the T-SQL the rest of the code uses.</summary>
    public static class DbFunctions
    {
        /// <summary>The time of day of time lies between the times of the columns start and end.</summary>
        public static string BetweenTime(DateTime time, string start, string end)
        {
            return "cast('" + time.ToString("HH:mm:ss") + "' as time) between cast(" + start + " as time) and cast(" + end + " as time)";
        }
    }
}
