using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A payment asked of a gateway (a Multibanco reference or an MB WAY request): its transaction, amount in cents, state
    /// (Pending until the gateway's callback: Success, Error, Canceled, Declined, Timeout), what it pays (Tipo: GatewayTipoDocumento or
    /// TipoPreInscricoesAPI, with its key Identificador) and the document it made once paid.</summary>
    [Table("tblDocumentoAPI")]
    public class DODocumentoAPI : DataObject
    {
        public DateTime? Data { get; set; }
        public string TransactionID { get; set; }
        public string Telemovel { get; set; }
        public string Identificador { get; set; }
        public long? refUtilizador { get; set; }
        public long? refTerceiro { get; set; }
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public string Estado { get; set; }
        public DateTime? DataEstado { get; set; }
        public int? Provider { get; set; }
        public long? refDocumento { get; set; }
        /// <summary>The amount in cents.</summary>
        public int? Valor { get; set; }
        public int? Tipo { get; set; }

        public static DODocumentoAPI GetByID(long id)
        {
            return App.DB2.FindByKey<DODocumentoAPI>(id);
        }

        public static DODocumentoAPI GetByTransactionID(string transactionID)
        {
            return string.IsNullOrEmpty(transactionID) ? null
                : App.DB2.Query<DODocumentoAPI>().Where("TransactionID = @ID").Parameters(new { ID = transactionID }).OrderByDescending("ID").FirstOrDefault();
        }

        /// <summary>Records a pending payment asked of the gateway (valor in cents; tipo: what it pays); its ID.</summary>
        public static Result<long> InsertMovimento(string transactionID, long refTerceiro, string telemovel, long utilizadorID, int valor, TipoPaymentProvider provider,
                                                   string identificador, int tipo, string estado, string entidade, string referencia, long? refDocumento)
        {
            var documento = new DODocumentoAPI
            {
                Data = App.DB2.Now, TransactionID = transactionID, refTerceiro = refTerceiro > 0 ? refTerceiro : (long?)null, Telemovel = telemovel,
                refUtilizador = utilizadorID > 0 ? utilizadorID : (long?)null, Valor = valor, Provider = (int)provider, Identificador = identificador, Tipo = tipo,
                Estado = string.IsNullOrEmpty(estado) ? "Pending" : estado, Entidade = entidade, Referencia = referencia, refDocumento = refDocumento
            };
            return App.DB2.Insert(documento);
        }
    }
}
