/*
 * Maps the paid flag of a document in tblDocumentoPendente and finds the row for a given document.
 */
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A document (a family-support invoice) still to pay, or paid.</summary>
    [Table("tblDocumentoPendente")]
    public class DODocumentoPendente : DataObject
    {
        public long refDocumento { get; set; }
        public bool Pago { get; set; }

        /// <summary>
        /// Returns the first row for the document, or null when it has none.
        /// </summary>
        public static DODocumentoPendente GetByDocumento(long documentoID)
        {
            return App.DB2.Query<DODocumentoPendente>().Where("refDocumento = @Documento").Parameters(new { Documento = documentoID }).FirstOrDefault();
        }
    }
}
