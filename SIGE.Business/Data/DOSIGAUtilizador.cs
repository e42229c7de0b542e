using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A user's ID in SIGA and whether it has a SIGA wallet.</summary>
    [Table("tblSIGAUtilizador")]
    public class DOSIGAUtilizador : DataObject
    {
        public long refUtilizador { get; set; }
        public string IDSiga { get; set; }
        public bool? TemWallet { get; set; }

        /// <summary>The user's SIGA registration, or null.</summary>
        public static DOSIGAUtilizador GetByIDUtilizador(long utilizadorID)
        {
            return App.DB2.Query<DOSIGAUtilizador>().Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizadorID }).FirstOrDefault();
        }

        /// <summary>The balance of the user's SIGA wallet, asked of SIGA (stubs/SIGA) within the timeout (ms).</summary>
        public Result<decimal?> GetSaldoFromSIGA(int timeout)
        {
            if (!App.Parametros.Integracao.IntegracaoSIGAActiva || string.IsNullOrWhiteSpace(IDSiga))
                return Result.Error<decimal?>("Sem registo no SIGA");
            return global::SIGA.SIGAClient.GetSaldo(App.Parametros.Integracao.UrlSIGA, IDSiga, timeout);
        }
    }
}
