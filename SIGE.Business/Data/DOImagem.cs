using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A stored picture (a user's photograph).</summary>
    [Table("tblImagem")]
    public class DOImagem : DataObject
    {
        public byte[] Foto { get; set; }
    }
}
