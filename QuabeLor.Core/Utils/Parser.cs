namespace QuabeLor.Core.Utils
{
    public static class Parser
    {
        /// <summary>
        /// The text between the first <paramref name="start"/> and the next <paramref name="end"/> after it ("" when either is
        /// missing); <paramref name="text"/> keeps what follows the end mark.
        /// </summary>
        public static string Frame(string start, string end, ref string text)
        {
            var i = text.IndexOf(start, System.StringComparison.Ordinal);
            if (i < 0) return "";
            var from = i + start.Length;
            var j = text.IndexOf(end, from, System.StringComparison.Ordinal);
            if (j < 0) return "";
            var frame = text.Substring(from, j - from);
            text = text.Substring(j + end.Length);
            return frame;
        }
    }
}
