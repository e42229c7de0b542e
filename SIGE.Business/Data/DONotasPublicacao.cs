using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>The publication of a grading period's grades: shown to the users from its date while active.</summary>
    [Table("tblNotasPublicacao")]
    public class DONotasPublicacao : DataObject
    {
        public long reflNotasPeriodo { get; set; }
        public bool Activo { get; set; }
        public DateTime? Data { get; set; }
    }
}
