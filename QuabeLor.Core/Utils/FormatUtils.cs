namespace QuabeLor.Core.Utils
{
    /// <summary>The formats the grids show dates with (Kendo format strings).</summary>
    public static class FormatUtils
    {
        public const string DateFormatGrid = "{0:dd-MM-yyyy}";
        public const string DateTimeFormatGrid = "{0:dd-MM-yyyy HH:mm}";

        /// <summary>An amount with two decimals, in the current culture.</summary>
        public static string DecimalNumber(decimal valor)
        {
            return valor.ToString("0.00");
        }
    }
}
