using System.Collections.Generic;
using SIGE.Business.Data;
using SIGE.Business.Types;

namespace SIGE.Business.Logica
{
    public static class PlanoCCHelper
    {
        /// <summary>Sets on each movement the account's balance after it (credits less debits up to its date).</summary>
        public static void UpdateSaldo(List<ISaldoPlanoCC> movimentos, long planoID, bool descendente)
        {
            foreach (var movimento in movimentos)
                movimento.Saldo = -DOPlanoCC.GetSaldoAData(planoID, movimento.Data);
        }
    }
}
