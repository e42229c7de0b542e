/*
 * Maps a tblEncomendaScheduleProduto row linking a product to a scheduled order;
 * DOEncomendaScheduleEscalao rows reference it through refEncomendaScheduleProduto.
 */
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A product of a scheduled order.</summary>
    [Table("tblEncomendaScheduleProduto")]
    public class DOEncomendaScheduleProduto : DataObject
    {
        public long refProduto { get; set; }
        public long refEncomendaSchedule { get; set; }
    }
}
