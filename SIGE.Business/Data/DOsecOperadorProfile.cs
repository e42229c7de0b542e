using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A web-model security profile of an operator.</summary>
    [Table("secOperadorProfile")]
    public class DOsecOperadorProfile : DataObject
    {
        public long refSecurityProfile { get; set; }
        public long refOperador { get; set; }
    }
}
