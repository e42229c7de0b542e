using System;
using System.Collections.Generic;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>The user's credentials: a PIN (card sign-in) or a password, each stored as a salted SHA-1 or SHA-512 hash.</summary>
    public partial class DOUtilizador
    {
        /// <summary>The user name (directory sign-in).</summary>
        public string Codigo { get; set; }
        public string Pin { get; set; }
        public string Password { get; set; }
        public string Salt { get; set; }
        public DateTime? DataAlteracaoPassword { get; set; }

        public static DOUtilizador GetByCodigo(string codigo)
        {
            return App.DB2.Query<DOUtilizador>().Where("Codigo = @Codigo").Parameters(new { Codigo = codigo }).FirstOrDefault();
        }

        /// <summary>
        /// Whether the password (or, for a user without one, the PIN) is the user's. A PIN still kept as plain text is
        /// first stored hashed (SHA-512 with a new salt).
        /// </summary>
        public bool ValidaPassword(string password)
        {
            if (string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(password) && password == Pin)
            {
                if (string.IsNullOrEmpty(Salt))
                    Salt = SecurityUtils.GenerateSalt(saltByteSize: 16);
                Pin = SecurityUtils.CalculateSha(SHA.Sha512, password, Salt);
                App.DB2.UpdateProperties<DOUtilizador>(new { Pin, Salt }, ID);
            }

            var stored = string.IsNullOrEmpty(Password) ? Pin : Password;
            return !string.IsNullOrEmpty(stored)
                   && (SecurityUtils.CalculateSha(SHA.Sha1, password, Salt) == stored || SecurityUtils.CalculateSha(SHA.Sha512, password, Salt) == stored);
        }

        /// <summary>Stores a new secret (SHA-512 with the user's salt): the password of a user that has one, else the PIN.</summary>
        public Result DefinePassword(string nova)
        {
            if (string.IsNullOrEmpty(Salt))
                Salt = SecurityUtils.GenerateSalt(saltByteSize: 16);
            var hash = SecurityUtils.CalculateSha(SHA.Sha512, nova, Salt);
            return string.IsNullOrEmpty(Password)
                ? App.DB2.UpdateProperties<DOUtilizador>(new { Pin = hash, Salt }, ID)
                : App.DB2.UpdateProperties<DOUtilizador>(new { Password = hash, Salt }, ID);
        }
    }

    public partial class DOCartao
    {
        public long? CardNumber { get; set; }
        public string Serial { get; set; }
        public string NorlaRioValidade { get; set; }
        public string NorlaRioCargo { get; set; }
        public long? NorlaRioPerfil { get; set; }
        public int? NorlaRioEstado { get; set; }

        public DOUtilizador Utilizador
        {
            get { return refUtilizador.HasValue ? App.DB2.FindByKey<DOUtilizador>(refUtilizador.Value) : null; }
        }

        /// <summary>The card of that number whose validity has not ended, or null.</summary>
        public static DOCartao GetValidoByCardNumber(long cardNumber)
        {
            return App.DB2.Query<DOCartao>().Where("CardNumber = @CardNumber and (ValidadeActiva is not true or DataValidade >= localtimestamp)")
                .Parameters(new { CardNumber = cardNumber }).FirstOrDefault();
        }

        /// <summary>The card of that serial (the chip's, in hex, in either case; the latest when several), or null.</summary>
        public static DOCartao GetBySerial(string serial)
        {
            return App.DB2.Query<DOCartao>().Where("upper(Serial) = upper(@Serial)").Parameters(new { Serial = serial }).OrderByDescending("CartaoID").FirstOrDefault();
        }

        public static DOCartao GetByCardNumber(long cardNumber)
        {
            return App.DB2.Query<DOCartao>().Where("CardNumber = @CardNumber").Parameters(new { CardNumber = cardNumber }).OrderByDescending("CartaoID").FirstOrDefault();
        }

        public static List<DOCartao> GetCardsByUsersIDs(long[] utilizadores)
        {
            return App.DB2.Query<DOCartao>().In("refUtilizador", utilizadores).ToList();
        }
    }
}
