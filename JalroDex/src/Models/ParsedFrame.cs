using System;
using QuabeLor.Core.Enums;

namespace JalroDex.Models
{
    /// <summary>An access another SIGE server (v3) reports: the user, the access point, in or out, and its decision (AcessoResultSIGE3).</summary>
    public class ParsedFrame
    {
        public long UtilizadorID { get; set; }
        public long AcessoPontoID { get; set; }
        public AcessoTipos Tipo { get; set; }
        public int Result { get; set; }
        public DateTime Data { get; set; }
    }

    /// <summary>A meal access another SIGE server (v3) reports: the user, the canteen and its decision (1: served).</summary>
    public class ParsedFrameRefeitorio
    {
        public long UtilizadorID { get; set; }
        public long RefeitorioID { get; set; }
        public int Result { get; set; }
        public DateTime Data { get; set; }
    }
}
