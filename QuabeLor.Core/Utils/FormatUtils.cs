using System.Globalization;

namespace QuabeLor.Core.Utils
{
    /// <summary>How the screens write money (in the current culture's currency) and the formats the grids show dates with
    /// (Kendo format strings).</summary>
    public static class FormatUtils
    {
        /// <summary>The format of an amount, for string.Format.</summary>
        public const string CurrencyFormat = "{0:C}";

        public const string DateFormatGrid = "{0:dd-MM-yyyy}";
        public const string DateTimeFormatGrid = "{0:dd-MM-yyyy HH:mm}";

        /// <summary>An amount with two decimals, in the current culture.</summary>
        public static string DecimalNumber(decimal valor)
        {
            return valor.ToString("0.00");
        }

        /// <summary>The current culture's currency symbol (e.g. €).</summary>
        public static string GetCurrencySimbol()
        {
            return CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        }
    }
}
