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

        /// <summary>The names of the workstation's canteens.</summary>
        public static string GetNomeRefeitorioByPostoID(long postoID)
        {
            var ids = GetIDRefeitoriosByPostoID(postoID);
            return string.Join(", ", App.DB2.Query<DORefeitorio>().In("ID", ids).OrderBy("Nome").ToList().Select(r => r.Nome));
        }

        /// <summary>The canteens of the workstation of that name.</summary>
        public static List<long> GetRefeitorioIDsByMachineName(string nome)
        {
            var posto = string.IsNullOrEmpty(nome) ? null : DOPosto.GetByName(nome);
            return posto == null ? new List<long>() : GetIDRefeitoriosByPostoID(posto.ID);
        }

        /// <summary>The canteens of the device's workstation.</summary>
        public static List<long> GetRefeitorioIDsByHardwareId(long hardwareID)
        {
            var hardware = App.DB2.FindByKey<DOPostoHardware>(hardwareID);
            return hardware == null ? new List<long>() : GetIDRefeitoriosByPostoID(hardware.refPosto);
        }
    }
}
