using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user's templates on the time clocks (fingerprint, face, palm, visible-light face).</summary>
    [Table("tblZKTecoUtilizador")]
    public class DOZKTecoUtilizador : DataObject
    {
        public long refUtilizador { get; set; }
        public DateTime? UpdateTime { get; set; }
        public string Fingerprint { get; set; }
        public string Face { get; set; }
        public string Palm { get; set; }
        public string VlFace { get; set; }
    }
}
