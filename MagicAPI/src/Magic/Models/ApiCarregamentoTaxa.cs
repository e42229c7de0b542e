/*
 * Holds a minimum amount, a maximum amount and a rate, plus an Ok flag and a message for reporting
 * the outcome.
 */
namespace Magic.Models
{
    public class ApiCarregamentoTaxa
    {
        public decimal MontanteMinimo { get; set; }
        public decimal MontanteMaximo { get; set; }
        public decimal Taxa { get; set; }

        public bool Ok { get; set; }
        public string Messagem { get; set; }
    }
}
