using System;
using QuabeLor.Core.Enums;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>The decision on an access: allowed or not (and why), its direction and moment, the rule that decided, whether it
    /// counts for occupancy, and, for an escort leaving, the open call of the pupil they take.</summary>
    public class UserAccessResults
    {
        public bool Permit { get; set; }
        public string Motivo { get; set; }
        public AcessoTipos AccessTypes { get; set; }
        public DateTime Data { get; set; }
        public bool ContaLotacao { get; set; }
        public long? AcessoRegraID { get; set; }
        public long? CartaoID { get; set; }
        public DOUtilizador Utilizador { get; set; }
        public long? UtilizadorGrupoID { get; set; }
        public long PontoAcessoID { get; set; }
        public DOChamadaAcompanhantes ChamadaAcompanhante { get; set; }
    }
}
