using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A driver (user) of a bus.</summary>
    [Table("tblBusAutocarroMotorista")]
    public class DOBusAutocarroMotorista : DataObject
    {
        public long refBusAutocarro { get; set; }
        public long refUtilizador { get; set; }
    }
}
