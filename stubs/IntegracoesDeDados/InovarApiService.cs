// Stand-in for the client of the Inovar API (the school management system's outside server, not part of this code). It
// cannot reach it, so it answers every guardian attendance key with an error.
using System;
using IntegracoesDeDados.Logica.Inovar.Models;
using QuabeLor.Core.Types;

namespace IntegracoesDeDados.Logica.Inovar
{
    public class InovarApiService : IDisposable
    {
        public InovarApiService(bool useCache)
        {
        }

        /// <summary>The guardian attendance (atendimento EE) of a QR code's key: always an error here.</summary>
        public Result<InovarPedidoAtendimentoEE> AtendimentoEE_ValidaByChave(string chave)
        {
            return Result.Error<InovarPedidoAtendimentoEE>("Inovar indisponível nesta instalação.");
        }

        public void Dispose()
        {
        }
    }
}

namespace IntegracoesDeDados.Logica.Inovar.Models
{
    /// <summary>A guardian's attendance request as Inovar describes it.</summary>
    public class InovarPedidoAtendimentoEE
    {
    }
}
