using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A bus route a user may take.</summary>
    [Table("tblUtilizadorPercurso")]
    public class DOUtilizadorPercurso : DataObject
    {
        public long refUtilizador { get; set; }
        public long refBusPercurso { get; set; }
    }
}
