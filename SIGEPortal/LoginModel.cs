namespace SIGEPortal.Models
{
    /// <summary>The sign-in form: a card number (or, with LDAP, a user name), the PIN and the entity.</summary>
    public class LoginModel
    {
        public string CardNumber { get; set; }
        public string UserName { get; set; }
        public string Pin { get; set; }
        public long EntidadeID { get; set; }
    }
}
