/*
 * Holds one charging record: transaction id, phone, identifier, user and third-party links,
 * Entidade, Referencia, Estado with its date, Provider, a document link, an integer Valor and a
 * Tipo.
 */
using System;

namespace JalroDex.ViewModels
{
    public class ChargingSIGE3Documento
    {
        public Int64 ID { get; set; }
        public DateTime? Data { get; set; }
        public string TransactionID { get; set; }
        public string Telemovel { get; set; }
        public string Identificador { get; set; }
        public Int64? refUtilizador { get; set; }
        public Int64? refTerceiro { get; set; }
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public string Estado { get; set; }
        public DateTime? DataEstado { get; set; }
        public int Provider { get; set; }

        /// <summary>
        /// Backing field for refDocumento; the property reads and writes it with no extra logic.
        /// </summary>
        private Int64? _refDocumento;
        public Int64? refDocumento
        {
            get { return _refDocumento; }
            set { _refDocumento = value; }
        }

        public int? Valor { get; set; }
        public int Tipo { get; set; }
    }
}
