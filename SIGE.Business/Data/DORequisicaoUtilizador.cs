/*
 * Tracks one user's request for a document, from the time it is asked for, through its state, to
 * an optional completion time. Pedir creates the request only after it confirms the document
 * exists.
 */
using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A user's request of a document: when asked, its state, when done.</summary>
    [Table("tblRequisicaoUtilizador")]
    public class DORequisicaoUtilizador : DataObject
    {
        public long refRequisicao { get; set; }
        public long refUtilizador { get; set; }
        public DateTime DataPedido { get; set; }
        /// <summary>
        /// Stays null until the request is completed; Pedir never sets it.
        /// </summary>
        public DateTime? DataConclusao { get; set; }
        public RequisicaoUtilizadorEstado Estado { get; set; }

        /// <summary>The user asks for the document (now, Solicitada).</summary>
        public static Result Pedir(long utilizadorID, long requisicaoID)
        {
            // A missing document stops the request before anything is written, and no row is
            // inserted.
            if (App.DB2.FindByKey<DORequisicao>(requisicaoID) == null) return Result.Error("Documento não encontrado");
            // The request time comes from the database clock, not the application server's, and
            // the insert's Result goes straight back to the caller.
            return App.DB2.Insert(new DORequisicaoUtilizador
            {
                refRequisicao = requisicaoID, refUtilizador = utilizadorID, DataPedido = App.DB2.Now, Estado = RequisicaoUtilizadorEstado.Solicitada
            });
        }
    }
}
