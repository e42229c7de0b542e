using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A class of users for prices (a user's tblUtilizador.refUtilizadorClasse).</summary>
    [Table("tblUtilizadorClasse")]
    public class DOUtilizadorClasse : DataObject
    {
        public string Nome { get; set; }
    }
}
