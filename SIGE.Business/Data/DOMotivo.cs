using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A reason an operator chooses (or types) for a manual access or a card's replacement.</summary>
    [Table("tblMotivo")]
    public class DOMotivo : DataObject
    {
        public string Nome { get; set; }
        public MotivoTipos Tipo { get; set; }
    }
}
