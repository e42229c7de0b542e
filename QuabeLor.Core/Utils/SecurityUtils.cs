using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Utils
{
    /// <summary>Salted hashes of passwords and PINs.</summary>
    public static class SecurityUtils
    {
        /// <summary>A random salt of that many bytes, as Base64.</summary>
        public static string GenerateSalt(int saltByteSize)
        {
            var salt = new byte[saltByteSize];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(salt);
            return Convert.ToBase64String(salt);
        }

        /// <summary>The hash of the text followed by the salt (UTF-8), as Base64.</summary>
        public static string CalculateSha(SHA sha, string text, string salt)
        {
            using (HashAlgorithm algorithm = sha == SHA.Sha512 ? (HashAlgorithm)SHA512.Create() : SHA1.Create())
                return Convert.ToBase64String(algorithm.ComputeHash(Encoding.UTF8.GetBytes((text ?? "") + (salt ?? ""))));
        }

        /// <summary>The hash of the password with the salt (as CalculateSha).</summary>
        public static string GenerateSHAWithSalt(SHA sha, string password, string salt)
        {
            return CalculateSha(sha, password, salt);
        }

        /// <summary>A password of a user: at least 8 characters, with letters and digits.</summary>
        public static bool CheckPassComplexityNormalUser(string password)
        {
            return password != null && password.Length >= 8 && password.Any(char.IsLetter) && password.Any(char.IsDigit);
        }

        /// <summary>
        /// The digits a printed barcode (a meal ticket: the zero-padded ID followed by a check digit) carries. The codes are
        /// printed as plain digits, so this is the code itself; anything else is not a barcode of the application.
        /// </summary>
        public static string DecodeCB(string code)
        {
            code = (code ?? "").Trim();
            if (code.Length == 0 || !code.All(char.IsDigit))
                throw new FormatException("Código de barras inválido");
            return code;
        }
    }
}
