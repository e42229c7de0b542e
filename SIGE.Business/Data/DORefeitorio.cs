using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A canteen.</summary>
    [Table("tblRefeitorio")]
    public class DORefeitorio : DataObject
    {
        public string Nome { get; set; }

        public static List<DORefeitorio> All()
        {
            return App.DB2.Query<DORefeitorio>().OrderBy("ID").ToList();
        }

        /// <summary>The canteens the workstation's screens serve (tblConfigPorteiroPostoLocal).</summary>
        public static List<long> GetIDRefeitoriosByPostoID(long postoID)
        {
            return App.DB2.Query<DOConfigPorteiroPostoLocal>().Where("refPosto = @Posto and refRefeitorio is not null")
                .Parameters(new { Posto = postoID }).ToValueList<long>("refRefeitorio", true).Select(id => id.Value).ToList();
        }

        /// <summary>The canteens of the device's workstation.</summary>
        public static List<long> GetRefeitorioIDsByHardwareId(long hardwareID)
        {
            var hardware = App.DB2.FindByKey<DOPostoHardware>(hardwareID);
            return hardware == null ? new List<long>() : GetIDRefeitoriosByPostoID(hardware.refPosto);
        }
    }
}
