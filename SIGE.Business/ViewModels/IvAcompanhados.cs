namespace SIGE.Business.ViewModels
{
    /// <summary>An escorted pupil called to leave, as the room's screen shows it: the pupil, and who came for them.</summary>
    public class IvAcompanhados
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public string NomeAcompanhante { get; set; }
    }
}
