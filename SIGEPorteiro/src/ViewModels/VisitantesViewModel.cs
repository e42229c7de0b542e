using SIGE.Business.Data.Projections;

namespace SIGEPorteiro.ViewModels
{
    /// <summary>
    /// The visitors' form: the path taken (MioExtensions' entries: in without or with a card, out, a card freed, a new
    /// visitor), the visitor, the cards chosen and the visitor inside chosen.
    /// </summary>
    public class VisitantesViewModel
    {
        public int PathTaken { get; set; }
        public long VisitorId { get; set; }
        public long UnassignedCardId { get; set; }
        public long AssignedCardId { get; set; }
        public long AssignedCardUserId { get; set; }
        public long VisitorInsideId { get; set; }
        public Visitante NewVisitor { get; set; }
        public Visitante ExistingVisitor { get; set; }
    }
}
