using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A place (a school's grounds, a building) whose access points record who comes in and goes out.</summary>
    [Table("tblAcessoLocal")]
    public class DOAcessoLocal : DataObject
    {
        public string Nome { get; set; }
    }
}
