using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A record of a time clock: a user at an access point, in or out.</summary>
    [Table("tblRelogioRegisto")]
    public class DORelogioRegisto : DataObject
    {
        public long refUtilizador { get; set; }
        public DateTime Data { get; set; }
        public long? refPontoAcesso { get; set; }
        public int InOut { get; set; }
    }
}
