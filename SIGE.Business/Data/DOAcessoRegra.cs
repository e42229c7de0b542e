using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>
    /// An access rule of an access point: for a user group (or everyone, refUtilizadorGrupo null), within a time of day
    /// (or all day), and one direction (or both), it allows or refuses (with its Motivo), and says whether the access counts
    /// for the place's occupancy.
    /// </summary>
    [Table("tblAcessoRegra")]
    public class DOAcessoRegra : DataObject
    {
        public long refAcessoPonto { get; set; }
        public long? refUtilizadorGrupo { get; set; }
        public TimeSpan? HoraInicio { get; set; }
        public TimeSpan? HoraFim { get; set; }
        public int? InOut { get; set; }
        public bool Permite { get; set; }
        public bool ContaLotacao { get; set; }
        public string Motivo { get; set; }
    }
}
