/*
 * Plain record of an ID, a Dia text and an integer Situacao.
 */
namespace JalroDex.Models
{
    public class Meals
    {
        public long ID { get; set; }

        public string Dia { get; set; }

        public int Situacao { get; set; }
    }
}
