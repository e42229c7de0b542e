/*
 * Pairs an access token string with a refresh token string.
 */
namespace Magic.Models
{
    public class ApiJwt
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
    }
}
