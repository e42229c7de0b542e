/*
 * Per-meal cafeteria booking counts: booked, served, still to serve normally or with a penalty,
 * plus a restrictions flag.
 */
namespace Magic.Models
{
    public class ApiRefeitorioMarcacaoConsumo
    {
        public string NomeRefeicao { get; set; }

        public int TotalMarcadas { get; set; }

        public int TotalServidas { get; set; }

        public int PorServirNormal { get; set; }

        public int PorServirMulta { get; set; }

        public bool TemRestricoes { get; set; }
    }
}
