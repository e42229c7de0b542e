using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>The document series used for a kind of document (TiposConfiguracaoSerie: the gateway's receipts, loose receipts).</summary>
    [Table("tblTipoDocumentoSeriePostoAplicacao")]
    public class DOTipoDocumentoSeriePostoAplicacao : DataObject
    {
        public int Tipo { get; set; }
        public long refTipoDocumentoSerie { get; set; }

        /// <summary>The series of that kind (0 when none is set).</summary>
        public static long GetSerie(TiposConfiguracaoSerie tipo)
        {
            var configuracao = App.DB2.Query<DOTipoDocumentoSeriePostoAplicacao>().Where("Tipo = @Tipo").Parameters(new { Tipo = (int)tipo }).FirstOrDefault();
            return configuracao == null ? 0 : configuracao.refTipoDocumentoSerie;
        }
    }
}
