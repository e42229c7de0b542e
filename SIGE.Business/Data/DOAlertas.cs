using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A panic alarm: the board that raised it, and the user it belongs to (null when the board is nobody's).</summary>
    [Table("tblAlertas")]
    public class DOAlertas : DataObject
    {
        public string BoardID { get; set; }
        public DateTime Data { get; set; }
        public long? refUtilizador { get; set; }
    }
}
