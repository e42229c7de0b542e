using SIGE.Business.Apps;
using SIGE.Business.Data;
using QuabeLor.Core.Enums;

namespace SIGE.Business.Logica.PontosAcesso
{
    /// <summary>A guardian's attendance (atendimento EE), whose QR code lets the guardian in and, once, out again.</summary>
    public static class AcessoAtendimentoEE
    {
        /// <summary>The user who came in today with this QR code and has not left with it; null otherwise.</summary>
        public static long? GetIdUtilizadorUltimaEntrada(string qrCode)
        {
            var ultimo = App.DB2.Query<DOUtilizadorAcesso>()
                .InnerJoin<DOUtilizadorAcessoInfo>("tblUtilizadorAcessoInfo.refUtilizadorAcesso = tblUtilizadorAcesso.UtilizadorAcessoID and tblUtilizadorAcessoInfo.QRCode = @QRCode")
                .Where("tblUtilizadorAcesso.Data >= current_date and tblUtilizadorAcesso.refUtilizador is not null")
                .Parameters(new { QRCode = qrCode })
                .Columns("tblUtilizadorAcesso.*").OrderByDescending("tblUtilizadorAcesso.Data", "tblUtilizadorAcesso.UtilizadorAcessoID").FirstOrDefault();
            return ultimo != null && ultimo.InOut == AcessoTipos.Entrada ? ultimo.refUtilizador : null;
        }
    }
}
