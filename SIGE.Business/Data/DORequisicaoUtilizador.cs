using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A user's request of a document (tblRequisicao): asked, ready, delivered.</summary>
    [Table("tblRequisicaoUtilizador")]
    public class DORequisicaoUtilizador : DataObject
    {
        public long refRequisicao { get; set; }
        public long refUtilizador { get; set; }
        public RequisicaoUtilizadorEstado Estado { get; set; }
        public DateTime? DataPedido { get; set; }
        public DateTime? DataConclusao { get; set; }

        /// <summary>Asks for the document for the user (now).</summary>
        public static Result Pedir(long utilizadorID, long requisicaoID)
        {
            if (App.DB2.FindByKey<DORequisicao>(requisicaoID) == null)
                return Result.Error("Documento não encontrado");
            var r = App.DB2.Insert(new DORequisicaoUtilizador { refRequisicao = requisicaoID, refUtilizador = utilizadorID, Estado = RequisicaoUtilizadorEstado.Solicitada, DataPedido = App.DB2.Now });
            return r.Ok ? Result.NewOk(r.Value) : Result.Error(r.Message);
        }
    }
}
