using QuabeLor.Core.Types;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Documentos
{
    /// <summary>A line of a sale: a product (id), its quantity and prices.</summary>
    public class ItemVendaIV
    {
        public long id { get; set; }
        public decimal quantity { get; set; }
        public decimal pricePerUnit { get; set; }
        public decimal price { get; set; }
    }

    /// <summary>The outcome of making a document: the document.</summary>
    public class ResultDocumento : Result<DODocumento>
    {
        public static ResultDocumento Of(Result<DODocumento> result)
        {
            return new ResultDocumento { Ok = result.Ok, Message = result.Message, Value = result.Value };
        }
    }
}
