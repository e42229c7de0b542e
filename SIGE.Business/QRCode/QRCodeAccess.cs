using System;
using System.Text;
using IntegracoesDeDados.Logica.Inovar;
using QuabeLor.Core.Types;
using SIGE.Business.Data;

namespace SIGE.Business.QRCode
{
    /// <summary>
    /// The text of the QR codes the app shows: a user's access code ("SysID|user ID|check", the check a hash of the first two
    /// with the installation's secret MagicApiSecretKey, in base64) and a pre-sold product's consumption code (its code in base64).
    /// </summary>
    public static class QRCodeAccess
    {
        static string Check(string sysID, long utilizadorID)
        {
            return AppDalraBex.GetHashString(sysID + "|" + utilizadorID + "|" + SIGE.Business.Apps.App.Parametros.Integracao.MagicApiSecretKey).Substring(0, 16);
        }

        public static string Generate(DOUtilizador utilizador)
        {
            if (utilizador == null) return "";
            var sysID = DOLicenca.SysIDSemEspacos();
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(sysID + "|" + utilizador.ID + "|" + Check(sysID, utilizador.ID)));
        }

        public static string GenerateConsumo(string codigo)
        {
            return string.IsNullOrEmpty(codigo) ? "" : Convert.ToBase64String(Encoding.UTF8.GetBytes(codigo));
        }

        /// <summary>The user of an access code of this installation (the text, or its base64).</summary>
        public static Result<long?> GetUtilizadorID(string qrcode)
        {
            var texto = qrcode ?? "";
            if (texto.Split('|').Length != 3)
            {
                try { texto = Encoding.UTF8.GetString(Convert.FromBase64String(texto)); }
                catch (FormatException) { return Result.Error<long?>("QRCode inválido"); }
            }
            var partes = texto.Split('|');
            long id;
            if (partes.Length != 3 || partes[0] != DOLicenca.SysIDSemEspacos() || !long.TryParse(partes[1], out id) || partes[2] != Check(partes[0], id))
                return Result.Error<long?>("QRCode inválido");
            return Result.NewOk<long?>(id);
        }
    }
}
