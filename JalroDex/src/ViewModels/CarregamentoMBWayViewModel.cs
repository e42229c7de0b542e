/*
 * Holds a user ID, a decimal amount and a phone number as one request.
 */
namespace JalroDex.ViewModels
{
    public class CarregamentoMBWayViewModel
    {
        public long UtilizadorID { get; set; }

        [QuabeLor.Pages.MVC.CCurrency]
        public decimal Valor { get; set; }

        public string Telemovel { get; set; }
    }
}
