/*
 * Holds an ID, a name, a latitude and longitude pair and a refPercurso reference; it has no
 * behaviour.
 */
using SIGE.Business.Data;

namespace Magic.Models
{
    public class ApiAutocarroParagem
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public long refPercurso { get; set; }
    }
}
