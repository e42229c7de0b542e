using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>The rule of a meal schedule: until when (hour, days before) a meal may be cancelled.</summary>
    [Table("tblRefeicaoRegra")]
    public class DORefeicaoRegra : DataObject
    {
        public string Nome { get; set; }
        public DateTime? CancelarHora { get; set; }
        public int? CancelarDias { get; set; }
    }
}
