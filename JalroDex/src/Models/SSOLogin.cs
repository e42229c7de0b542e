/*
 * Sign-on input as two numbers: an integer Tipo and Processo.
 */
namespace JalroDex.Models
{
    public class SSOLogin
    {
        public int Tipo { get; set; }
        public long Processo { get; set; }
    }
}
