/*
 * Plain holder of entity, reference and value strings for a payment reply.
 */
namespace Magic.Models
{
    public class ApiPagamentoResposta
    {
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public string Valor { get; set; }
    }
}
