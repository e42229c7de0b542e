/*
 * Describes one top-up type: its multibanco type value, a Taxa flag, the maximum and minimum
 * values and a list of commission strings.
 */
using SIGE.Business.Enums;
using System.Collections.Generic;


namespace Magic.Models
{
    public class ApiCarregamentoTipo
    {
        public TiposCarregamentosMultibanco Tipo { get; set; }
        public bool Taxa { get; set; }
        public decimal ValorMaximo { get; set; }
        public decimal ValorMinimo { get; set; }
        public List<string> Comissoes { get; set; }
    }
}
