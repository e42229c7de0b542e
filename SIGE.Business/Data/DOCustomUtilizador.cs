using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>The extra data of a user: job title, course, whether it administers the time clocks, and its biometric
    /// settings (the terminals' PIN, and the validity the terminals enforce when UsaBioData).</summary>
    [Table("tblCustomUtilizador")]
    public class DOCustomUtilizador : DataObject
    {
        public long refUtilizador { get; set; }
        public string Cargo { get; set; }
        public string Curso { get; set; }
        public bool ZKTecoAdmin { get; set; }
        public string PassBio { get; set; }
        public DateTime? DataIBio { get; set; }
        public DateTime? DataFBio { get; set; }
        public bool? UsaBioData { get; set; }
    }
}
