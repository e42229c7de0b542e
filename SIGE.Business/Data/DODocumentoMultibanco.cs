using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>The Multibanco reference a document (an invoice to pay) was given, and whether its receipt was issued.</summary>
    [Table("tblDocumentoMultibanco")]
    public class DODocumentoMultibanco : DataObject
    {
        public long? refDocumento { get; set; }
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public bool Emitido { get; set; }
        public DateTime? DataEmissao { get; set; }

        public static DODocumentoMultibanco GetByEntidadeReferencia(string entidade, string referencia)
        {
            return App.DB2.Query<DODocumentoMultibanco>().Where("Entidade = @Entidade and Referencia = @Referencia")
                .Parameters(new { Entidade = entidade, Referencia = referencia }).FirstOrDefault();
        }

        /// <summary>The document's reference is paid: its receipt was issued.</summary>
        public static Result EstadoEmitido(DODocumento documento)
        {
            var multibanco = App.DB2.FindByReference<DODocumentoMultibanco>("refDocumento", documento.ID).FirstOrDefault();
            if (multibanco == null) return Result.NewOk();
            return App.DB2.UpdateProperties<DODocumentoMultibanco>(new { Emitido = true, DataEmissao = App.DB2.Now }, multibanco.ID);
        }
    }
}
