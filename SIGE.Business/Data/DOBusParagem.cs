/*
 * Maps a row of tblBusParagem: a stop's name and its coordinates as double values, with no
 * queries.
 */
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A bus stop and its position.</summary>
    [Table("tblBusParagem")]
    public class DOBusParagem : DataObject
    {
        public string Designacao { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
