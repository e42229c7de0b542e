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

        /// <summary>The outcome without the document: its ID when made.</summary>
        public Result ToResult()
        {
            return Ok ? Result.NewOk(Value == null ? 0 : Value.ID, Message) : Result.Error(Message);
        }
    }
}
