using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user's membership of a user group.</summary>
    [Table("tblUtilizadorGrupos")]
    public class DOUtilizadorGrupos : DataObject
    {
        public long refUtilizador { get; set; }
        public long refGrupo { get; set; }
    }
}
