using System.Linq;

namespace QuabeLor.Core.Utils
{
    public static class Validation
    {
        /// <summary>A Portuguese tax number: 9 digits, the first one of a valid kind, whose last is the mod-11 check digit.</summary>
        public static bool ValidateNIF(string nif)
        {
            nif = (nif ?? "").Trim();
            if (nif.Length != 9 || !nif.All(char.IsDigit) || "1235689".IndexOf(nif[0]) < 0) return false;
            var sum = 0;
            for (int i = 0; i < 8; i++) sum += (nif[i] - '0') * (9 - i);
            var check = 11 - sum % 11;
            if (check >= 10) check = 0;
            return check == nif[8] - '0';
        }
    }
}
