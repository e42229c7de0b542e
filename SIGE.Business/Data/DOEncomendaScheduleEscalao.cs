using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>The price of a scheduled order's product for a fee band.</summary>
    [Table("tblEncomendaScheduleEscalao")]
    public class DOEncomendaScheduleEscalao : DataObject
    {
        public long refEncomendaScheduleProduto { get; set; }
        public long? refEscalao { get; set; }
    }
}
