/*
 * Plain holder of an entity, a reference and an amount, all kept as strings.
 */
namespace Magic.Models
{
    public class ApiCarregamentoResposta
    {
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public string Montante { get; set; }
    }
}
