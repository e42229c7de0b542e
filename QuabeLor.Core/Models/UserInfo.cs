namespace QuabeLor.Core.Models
{
    /// <summary>The signed-in user, as the AUTH cookie's ticket carries it (JSON) and the session keeps it.</summary>
    public class UserInfo
    {
        public long UserId { get; set; }
        public long? OperadorId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        /// <summary>Signed in with a directory (LDAP) user name and password rather than a card and PIN.</summary>
        public bool LDAPLogin { get; set; }
        public long EntidadeID { get; set; }
        /// <summary>The workstation ("posto") the browser runs on, from its "hostname" cookie.</summary>
        public string HostName { get; set; }
    }
}
