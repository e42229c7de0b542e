using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A payment a wallet or Multibanco callback registered (its operation) and the document it made: one per operation.</summary>
    [Table("tblDocumentoCarregamentoMB")]
    public class DODocumentoCarregamentoMB : DataObject
    {
        public string OperationID { get; set; }
        public long? refDocumento { get; set; }

        public static DODocumentoCarregamentoMB GetByOperationID(string operationID)
        {
            return App.DB2.Query<DODocumentoCarregamentoMB>().Where("OperationID = @ID and OperationID <> ''").Parameters(new { ID = operationID }).FirstOrDefault();
        }

        /// <summary>The payment of the Multibanco reference of that entity (its document's reference, tblDocumentoMultibanco): the
        /// document itself or its receipt.</summary>
        public static DODocumentoCarregamentoMB GetByReferenciaEntidade(string referencia, string entidade)
        {
            return App.DB2.Query<DODocumentoCarregamentoMB>()
                .InnerJoin<DODocumento>("tblDocumento.DocumentoID = tblDocumentoCarregamentoMB.refDocumento")
                .InnerJoin<DODocumentoMultibanco>("tblDocumentoMultibanco.refDocumento in (tblDocumento.DocumentoID, tblDocumento.refDocumentoOrigem)")
                .Where("tblDocumentoMultibanco.Referencia = @Referencia and tblDocumentoMultibanco.Entidade = @Entidade")
                .Parameters(new { Referencia = referencia, Entidade = entidade }).Columns("tblDocumentoCarregamentoMB.*").FirstOrDefault();
        }

        public static Result InsertMovimento(string operationID, long documentoID)
        {
            var r = App.DB2.Insert(new DODocumentoCarregamentoMB { OperationID = operationID, refDocumento = documentoID });
            return r.Ok ? Result.NewOk(r.Value) : Result.Error(r.Message);
        }
    }
}
