using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A document type (invoice, receipt, ...).</summary>
    [Table("tblTipoDocumento")]
    public class DOTipoDocumento : DataObject
    {
        [Key]
        public long TipoDocumentoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return TipoDocumentoID; }
            set { TipoDocumentoID = value; }
        }

        public string Descricao { get; set; }
        public int Tipo { get; set; }
        public int? NumeroCopiasDefeito { get; set; }

        /// <summary>The document types, read by InitTiposDeDocumento.</summary>
        public static List<DOTipoDocumento> Tipos { get; private set; }

        /// <summary>Reads the document types once for the process (the web host does it at its first request).</summary>
        public static void InitTiposDeDocumento()
        {
            Tipos = App.DB2.Query<DOTipoDocumento>().OrderBy("TipoDocumentoID").ToList();
        }
    }
}
