using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>The school's terms and conditions of the shop's sales (shown at checkout).</summary>
    [Table("tblTermosCondicoes")]
    public class DOTermosCondicoes : DataObject
    {
        public long refEscola { get; set; }
        public string Titulo { get; set; }
        public string Texto { get; set; }
    }
}
