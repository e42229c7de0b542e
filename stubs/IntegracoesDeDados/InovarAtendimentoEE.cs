// Stand-in for the Inovar API's guardian attendance service (the school management system's outside server, not part of
// this code). It cannot reach it, so the client (InovarApiService) answers every guardian attendance key with an error.
using IntegracoesDeDados.Logica.Inovar.Models;
using QuabeLor.Core.Types;

namespace IntegracoesDeDados.Logica.Inovar
{
    public static class InovarAtendimentoEE
    {
        /// <summary>The guardian attendance (atendimento EE) of a QR code's key: always an error here.</summary>
        public static Result<InovarPedidoAtendimentoEE> AtendimentoEE_ValidaByChave(this InovarApiService service, string chave)
        {
            return Result.Error<InovarPedidoAtendimentoEE>("Inovar indisponível nesta instalação.");
        }
    }
}
