using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A box's own pick-up hours and workstation (its canteen).</summary>
    [Table("tblBoxLevantamentoConfiguracao")]
    public class DOBoxLevantamentoConfiguracao : DataObject
    {
        public TimeSpan? HoraInicioLevantamento { get; set; }
        public TimeSpan? HoraFimLevantamento { get; set; }
        public long? refPosto { get; set; }
    }
}
