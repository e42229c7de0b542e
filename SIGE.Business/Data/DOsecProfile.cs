using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A security profile of the web model (the operators' profiles before the back office's own).</summary>
    [Table("secProfile")]
    public class DOsecProfile : DataObject
    {
        public string Nome { get; set; }
    }
}
