namespace SIGE.Business.Data
{
    /// <summary>Who is signed in to a portal (the users' portal's user, PortalUserInfo), as the shop reads it.</summary>
    public class DOUserInfo : QuabeLor.Core.Models.UserInfo
    {
    }
}
