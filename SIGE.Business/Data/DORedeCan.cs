/*
 * Describes the CAN networks of reader boards that hang off a workstation's serial port, with an
 * optional serial configuration. GetByPosto loads all networks of one workstation at once.
 */
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A CAN network of reader boards on a workstation's serial port.</summary>
    [Table("tblRedeCan")]
    public class DORedeCan : DataObject
    {
        public long refPosto { get; set; }
        public string SerialPorta { get; set; }
        public SerialConfigs? SerialConfig { get; set; }

        public static List<DORedeCan> GetByPosto(long postoID)
        {
            // Rows come back ordered by ID, so repeated calls list a workstation's networks in the
            // same order.
            return App.DB2.Query<DORedeCan>().Where("refPosto = @Posto").Parameters(new { Posto = postoID }).OrderBy("ID").ToList();
        }
    }
}
