namespace QuabeLor.Core.Utils
{
    /// <summary>The formats the grids show dates with (Kendo format strings).</summary>
    public static class FormatUtils
    {
        public const string DateFormatGrid = "{0:dd-MM-yyyy}";
        public const string DateTimeFormatGrid = "{0:dd-MM-yyyy HH:mm}";
    }
}
