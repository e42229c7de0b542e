/*
 * Holds the card number and PIN submitted for login.
 */
namespace Magic.Models
{
    public class PlayLoadLogin
    {
        public string NumeroCartao { get; set; }

        public string Pin { get; set; }
    }
}
