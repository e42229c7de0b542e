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
        public int DiasDePreparacao { get; set; }

        /// <summary>The documents the user asked for in that state; Nenhum: those it has not asked for (or whose requests ended).</summary>
        public static BaseQuery<DORequisicao> GetRequisicoesPorEstado(long utilizadorID, RequisicaoUtilizadorEstado estado)
        {
            if (estado == RequisicaoUtilizadorEstado.Nenhum)
                return App.DB2.Query<DORequisicao>().LeftJoin<DORequisicaoUtilizador>("tblRequisicaoUtilizador.refRequisicao = tblRequisicao.ID and " +
                    "tblRequisicaoUtilizador.deleted = false and tblRequisicaoUtilizador.refUtilizador = @Utilizador and tblRequisicaoUtilizador.Estado in (@Solicitada, @Pronta)")
                    .Where("tblRequisicaoUtilizador.ID is null").Parameters(new
                    {
                        Utilizador = utilizadorID, Solicitada = (int)RequisicaoUtilizadorEstado.Solicitada, Pronta = (int)RequisicaoUtilizadorEstado.Pronta
                    }).Columns("tblRequisicao.*").OrderBy("tblRequisicao.Nome");
            return App.DB2.Query<DORequisicao>()
                .InnerJoin<DORequisicaoUtilizador>("tblRequisicaoUtilizador.refRequisicao = tblRequisicao.ID and tblRequisicaoUtilizador.refUtilizador = @Utilizador and tblRequisicaoUtilizador.Estado = @Estado")
                .Parameters(new { Utilizador = utilizadorID, Estado = (int)estado }).Columns("tblRequisicao.*").OrderBy("tblRequisicao.Nome");
        }
    }
}
