using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user's biometric settings: the terminals' PIN, and the validity the terminals enforce when UsaBioData.</summary>
    [Table("tblCustomUtilizador")]
    public class DOCustomUtilizador : DataObject
    {
        public long refUtilizador { get; set; }
        public string PassBio { get; set; }
        public DateTime? DataIBio { get; set; }
        public DateTime? DataFBio { get; set; }
        public bool? UsaBioData { get; set; }
    }
}
