using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware.Suprema;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>
    /// A Suprema biometric terminal of a workstation: its type, address, how its user IDs name users (TipoSincronizacao,
    /// BioSincronizacaoTipos; else the Biometria settings), whether it serves a canteen (Modo) and the direction it forces.
    /// </summary>
    [Table("tblBioTerminal")]
    public class DOBioTerminal : DataObject
    {
        public long refPosto { get; set; }
        public int Tipo { get; set; }
        public string Endereco { get; set; }
        public int Porta { get; set; }
        public long? refAcessoPonto { get; set; }
        public int TipoSincronizacao { get; set; }
        public CanCardModes? Modo { get; set; }
        public AcessoTipos? Sentido { get; set; }

        public static DOBioTerminal GetById(long id)
        {
            return App.DB2.FindByKey<DOBioTerminal>(id);
        }

        /// <summary>The workstation's terminals, each with the time of its last event on record (tblBioActualizarUPD).</summary>
        public static List<SupremaModel> GetByPosto(DOPosto posto)
        {
            return App.DB2.Query<DOBioTerminal>()
                .LeftJoin<DOBioActualizarUPD>("tblBioActualizarUPD.refTerminalID = tblBioTerminal.ID")
                .Where("tblBioTerminal.refPosto = @Posto").Parameters(new { Posto = posto.ID }).OrderBy("tblBioTerminal.ID")
                .Columns("tblBioTerminal.ID", "tblBioTerminal.Tipo", "tblBioTerminal.Endereco", "tblBioTerminal.Porta", "tblBioTerminal.refAcessoPonto as PontoAcessoID",
                         "coalesce(tblBioActualizarUPD.LastEventTime, timestamp '1970-01-01') as LastEventTime")
                .ToList<SupremaModel>();
        }
    }
}
