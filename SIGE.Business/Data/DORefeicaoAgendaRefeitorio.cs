using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A further canteen a meal schedule serves.</summary>
    [Table("tblRefeicaoAgendaRefeitorio")]
    public class DORefeicaoAgendaRefeitorio : DataObject
    {
        public long refRefeicaoAgenda { get; set; }
        public long refRefeitorio { get; set; }
    }
}
