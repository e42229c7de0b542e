using QuabeLor.Core.Types;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Documentos
{
    /// <summary>The outcome of making a document: the document.</summary>
    public class ResultDocumento : Result<DODocumento>
    {
        public static ResultDocumento Of(Result<DODocumento> result)
        {
            return new ResultDocumento { Ok = result.Ok, Message = result.Message, Value = result.Value };
        }
    }
}
