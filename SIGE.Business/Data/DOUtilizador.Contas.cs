using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A user's accounts as the users' portal's statements read them.</summary>
    public partial class DOUtilizador
    {
        /// <summary>The ledger account of the user's account of that kind, or null.</summary>
        public DOPlano GetContaByTipo(UtilizadorContaTipos tipo)
        {
            var conta = DOUtilizadorConta.GetByUserAndTipo(UtilizadorID, tipo);
            return conta == null || !conta.refPlano.HasValue ? null : App.DB2.FindByKey<DOPlano>(conta.refPlano.Value);
        }

        public static DOUtilizadorConta GetUtilizadorContaNormalByUtilizador(long utilizadorID)
        {
            return DOUtilizadorConta.GetByUserAndTipo(utilizadorID, UtilizadorContaTipos.Normal);
        }

        /// <summary>The user's supplements' account (Continente), or null.</summary>
        public static DOUtilizadorConta GetUtilizadorContaSuplementosByUtilizador(long utilizadorID)
        {
            return DOUtilizadorConta.GetByUserAndTipo(utilizadorID, UtilizadorContaTipos.Continente);
        }
    }
}
