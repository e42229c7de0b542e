/*
 * Carries an active flag, the payment interface and the list of top-up types to consider.
 */
using System.Collections.Generic;

namespace Magic.Models
{
    public class ApiCarregamento
    {
        public bool Ativo { get; set; }
        public InterfacePagamento Interface { get; set; }
        public List<ApiCarregamentoTipo> Tipos { get; set; } // 2. Tipos de carregamento as ter em conta
    }
}
