using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A document users may ask the school for (a certificate, a declaration ...), its price (a product) and the days it takes.</summary>
    [Table("tblRequisicao")]
    public class DORequisicao : DataObject
    {
        public string Nome { get; set; }
        public long? refProduto { get; set; }
        public int? DiasDePreparacao { get; set; }

        /// <summary>The documents in that state for the user (with the request, tblRequisicaoUtilizador); Nenhum: those the user has
        /// not asked for, or whose last request was delivered.</summary>
        public static BaseQuery<DORequisicao> GetRequisicoesPorEstado(long utilizadorID, RequisicaoUtilizadorEstado estado)
        {
            var query = App.DB2.Query<DORequisicao>();
            if (estado == RequisicaoUtilizadorEstado.Nenhum)
                return query.LeftJoin<DORequisicaoUtilizador>("tblRequisicaoUtilizador.refRequisicao = tblRequisicao.ID and tblRequisicaoUtilizador.refUtilizador = @Utilizador and tblRequisicaoUtilizador.Estado in (@Solicitada, @Pronta)")
                    .Where("tblRequisicaoUtilizador.ID is null")
                    .Parameters(new { Utilizador = utilizadorID, Solicitada = RequisicaoUtilizadorEstado.Solicitada, Pronta = RequisicaoUtilizadorEstado.Pronta });
            return query.InnerJoin<DORequisicaoUtilizador>("tblRequisicaoUtilizador.refRequisicao = tblRequisicao.ID and tblRequisicaoUtilizador.refUtilizador = @Utilizador and tblRequisicaoUtilizador.Estado = @Estado")
                .Parameters(new { Utilizador = utilizadorID, Estado = estado });
        }
    }
}
