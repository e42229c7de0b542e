using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Utils
{
    public static class TextExtensions
    {
        /// <summary>The first <paramref name="length"/> characters, or the whole text when shorter ("" for null).</summary>
        public static string SafeLeft(this string text, int length)
        {
            if (string.IsNullOrEmpty(text)) return "";
            return text.Length <= length ? text : text.Substring(0, length);
        }
    }

    public static class AcessoTiposExtensions
    {
        /// <summary>The direction as the screens name it: Entrada, Saída or Indefinido (the SQL's CASE InOut).</summary>
        public static string Translate(this AcessoTipos tipo)
        {
            switch (tipo)
            {
                case AcessoTipos.Entrada: return "Entrada";
                case AcessoTipos.Saida: return "Saída";
                default: return "Indefinido";
            }
        }
    }
}
