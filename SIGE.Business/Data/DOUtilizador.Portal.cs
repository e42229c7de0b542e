using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    public partial class DOUtilizador
    {
        /// <summary>The user's normal account, or null.</summary>
        public DOUtilizadorConta GetUtilizadorContaNormal()
        {
            return DOUtilizadorConta.GetByUserAndTipo(UtilizadorID, Enums.UtilizadorContaTipos.Normal);
        }

        /// <summary>Users of the fee band with more than <paramref name="n"/> booked meals of past days not eaten.</summary>
        public static BaseQuery<DOUtilizador> GetUtilizadoresComXRefeicoesNaoConsumidas(DOEscaloes escalao, int n)
        {
            return App.DB2.Query<DOUtilizador>()
                .Where("UtilizadorID in (select refUtilizador from tblRefeicao where deleted = false and refEscalao = @Escalao and DataRefeicao < current_date " +
                       "group by refUtilizador having sum(RefeicoesMarcadas - RefeicoesConsumidas) > @N)")
                .Parameters(new { Escalao = escalao.ID, N = n });
        }
    }
}
