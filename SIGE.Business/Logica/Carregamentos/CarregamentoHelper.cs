using System.Collections.Generic;
using System.Linq;

namespace SIGE.Business.Logica.Carregamentos
{
    public static class CarregamentoHelper
    {
        /// <summary>The fixed amounts a one-off top-up offers: 1 to 5 times the minimum.</summary>
        public static List<decimal> GetMontantesValorFixo(decimal minimo)
        {
            return Enumerable.Range(1, 5).Select(n => minimo * n).ToList();
        }
    }
}
