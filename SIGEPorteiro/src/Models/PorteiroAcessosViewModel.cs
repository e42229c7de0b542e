/*
 * A flat row for the gatehouse's access and alert lists, with only auto-properties and no logic.
 * The nullable members (Direction, CardNumber, TipoUtilizador, Time, refImage) may be absent for a
 * row.
 */
using System;

namespace SIGEPorteiro.Models
{
    /// <summary>An access (or a panic alert) as the gatehouse's lists show it.</summary>
    public class PorteiroAcessosViewModel
    {
        public long ID { get; set; }
        public string ClassName { get; set; }
        /// <summary>AcessoTipos' number: 1 in, 9 out.</summary>
        public int? Direction { get; set; }
        public string Name { get; set; }
        public long? CardNumber { get; set; }
        public int? TipoUtilizador { get; set; }
        public long UtilizadorID { get; set; }
        public bool Granted { get; set; }
        public string Reason { get; set; }
        public string Obs { get; set; }
        public DateTime? Time { get; set; }
        public long? refImage { get; set; }
        public string PontoAcesso { get; set; }
        public bool TemCamara { get; set; }
        public string Matricula { get; set; }
    }
}
