using System.Globalization;

namespace QuabeLor.Core.Utils
{
    /// <summary>How the screens write money: in the current culture's currency.</summary>
    public static class FormatUtils
    {
        /// <summary>The format of an amount, for string.Format.</summary>
        public const string CurrencyFormat = "{0:C}";

        /// <summary>The current culture's currency symbol (e.g. €).</summary>
        public static string GetCurrencySimbol()
        {
            return CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        }
    }
}
