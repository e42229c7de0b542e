using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using SIGE.Business.Apps;

namespace IntegracoesDeDados.Logica.Inovar
{
    /// <summary>
    /// The tokens of the mobile app: a JWT with the user (utid), the operator (opid) and the time it was made (dt, ticks),
    /// signed (HMAC-SHA256) with the setting MagicApiSecretKey, valid for <see cref="Validade"/>; and the refresh key that goes with it.
    /// </summary>
    public static class AppDalraBex
    {
        /// <summary>How long a JWT is valid.</summary>
        public static readonly TimeSpan Validade = TimeSpan.FromMinutes(60);

        public static string CreateJwt(string utilizadorID, string operadorID, long ticks)
        {
            var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(App.Parametros.Integracao.MagicApiSecretKey));
            var now = DateTime.UtcNow;
            var token = new JwtSecurityToken(
                claims: new[] { new Claim("utid", utilizadorID ?? ""), new Claim("opid", operadorID ?? ""), new Claim("dt", ticks.ToString()) },
                notBefore: now, expires: now.Add(Validade),
                signingCredentials: new SigningCredentials(key, SecurityAlgorithms.HmacSha256));
            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        /// <summary>The key that refreshes the JWT made for the user at those ticks (operator "0"), hashed with MagicApiSecretKey.</summary>
        public static string CreateRefreshToken(string utilizadorID, long ticks)
        {
            return GetHashString(utilizadorID + "0" + ticks + App.Parametros.Integracao.MagicApiSecretKey);
        }

        /// <summary>The SHA-256 of the text (UTF-8), as upper-case hex.</summary>
        public static string GetHashString(string text)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                var sb = new StringBuilder();
                foreach (var b in hash) sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }
    }
}
