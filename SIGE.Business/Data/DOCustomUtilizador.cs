using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>The extra data of a user: job title, course, and whether it administers the time clocks.</summary>
    [Table("tblCustomUtilizador")]
    public class DOCustomUtilizador : DataObject
    {
        public long refUtilizador { get; set; }
        public string Cargo { get; set; }
        public string Curso { get; set; }
        public bool ZKTecoAdmin { get; set; }
    }
}
