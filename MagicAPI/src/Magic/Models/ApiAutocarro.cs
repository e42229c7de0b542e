/*
 * Plain data holder with an ID, Nome, Matricula and Lotacao; it has no behaviour.
 */
using SIGE.Business.Data;

namespace Magic.Models
{
    public class ApiAutocarro
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public string Matricula { get; set; }
        public int Lotacao { get; set; }
    }
}
