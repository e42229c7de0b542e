/*
 * Plain data holder for a user ID plus name, address, locality, postal code, NIF, email and mobile
 * number; it has no logic.
 */
namespace Magic.Models
{
    public class ApiCarregamentoRegisto
    {
        public long UtilizadorID { get; set; }
        public string Nome { get; set; }
        public string Morada { get; set; }
        public string localidade { get; set; }
        public string CodigoPostal { get; set; }
        public string NIF { get; set; }
        public string Email { get; set; }
        public string Telemovel { get; set; }
    }
}
