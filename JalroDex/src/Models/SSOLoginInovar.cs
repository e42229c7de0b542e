/*
 * Sign-on input kept as strings, with lowercase names processo and perfil.
 */
namespace JalroDex.Models
{
    public class SSOLoginInovar
    {
        public string processo { get; set; }
        public string perfil { get; set; }
    }
}
