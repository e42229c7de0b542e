using System.Collections.Generic;
using SIGE.Business.Enums;

namespace SIGE.Business.ViewModels
{
    /// <summary>A way to top up: its limits, whether it has a fee, and the fee's commissions by amount.</summary>
    public class TiposCarregamentoVM
    {
        public TiposCarregamentosMultibanco Tipo { get; set; }
        public bool Taxa { get; set; }
        public decimal ValorMinimo { get; set; }
        public decimal ValorMaximo { get; set; }
        public List<LvComissoes> Comissoes { get; set; }
        /// <summary>The amount a user asked to top up, and the phone of an MB WAY request.</summary>
        public decimal Valor { get; set; }
        public string NumeroTelemovel { get; set; }
    }

    /// <summary>A commission for top-ups from Minimo to Maximo: an amount or a percentage.</summary>
    public class LvComissoes
    {
        public ValorTipos TipoValor { get; set; }
        public decimal Valor { get; set; }
        public decimal Minimo { get; set; }
        public decimal Maximo { get; set; }
    }
}
