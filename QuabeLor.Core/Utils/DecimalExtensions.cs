namespace QuabeLor.Core.Utils
{
    public static class DecimalExtensions
    {
        /// <summary>The amount as money in the current culture (pt-PT: "12,50 €").</summary>
        public static string Currency(this decimal value)
        {
            return value.ToString("C");
        }
    }
}
