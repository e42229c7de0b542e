using System.Collections.Generic;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>What the till and its printer read of a document: its series and number, payment, register and lines.</summary>
    public partial class DODocumento
    {
        public long Numero { get; set; }
        public long? refModoPagamento { get; set; }
        /// <summary>The cash register period it was paid into.</summary>
        public long? refFechoCaixa { get; set; }
        public bool Impresso { get; set; }

        public DOTipoDocumentoSerie TipoDocumentoSerie
        {
            get { return refTipoDocumentoSerie.HasValue ? App.DB2.FindByKey<DOTipoDocumentoSerie>(refTipoDocumentoSerie.Value) : null; }
        }

        public List<DODocumentoLinha> DocumentoLinhaDocumentos
        {
            get { return App.DB2.FindByReference<DODocumentoLinha>("refDocumento", ID).OrderBy("ID").ToList(); }
        }
    }

    public partial class DOTipoDocumentoSerie
    {
        public string Serie { get; set; }
        /// <summary>Copies to print; -1: the document type's default.</summary>
        public int? Copias { get; set; }

        public DOTipoDocumento TipoDocumento
        {
            get { return App.DB2.FindByKey<DOTipoDocumento>(refTipoDocumento); }
        }
    }

    public partial class DODocumentoLinha
    {
        public decimal Preco { get; set; }

        /// <summary>The booked meal whose voucher the line sold (its tblRefeicaoHistorico row), or null.</summary>
        public DORefeicao GetRefeicao()
        {
            var senha = App.DB2.FindByReference<DORefeicaoHistorico>("refDocumentoLinha", ID).FirstOrDefault();
            return senha == null ? null : senha.Refeicao;
        }
    }
}
