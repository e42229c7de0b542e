using System;

namespace SIGE.Business.Data2.Projections
{
    /// <summary>An access of a user as the lists show it: when, at which point and place, entry or exit (AcessoTipos).</summary>
    public class AcessoInfo
    {
        public long ID { get; set; }
        public DateTime Data { get; set; }
        public string PontoAcesso { get; set; }
        public string Local { get; set; }
        public int Tipo { get; set; }
    }
}
