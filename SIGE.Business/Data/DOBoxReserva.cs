using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user's reservation of box menus: how many, picked up and cancelled, at what price each, and the user's fee band, class, school and school year then.</summary>
    [Table("tblBoxReserva")]
    public class DOBoxReserva : DataObject
    {
        public long refBox { get; set; }
        public long refUtilizador { get; set; }
        public int Reservas { get; set; }
        public int Levantadas { get; set; }
        public int Anuladas { get; set; }
        public decimal CustoBox { get; set; }
        public long? refEscalao { get; set; }
        public long? refUtilizadorClasse { get; set; }
        public long? refEstabelecimento { get; set; }
        public long? refAnoLectivo { get; set; }
    }
}
