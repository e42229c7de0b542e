// Stand-in for the SIGA service the portals ask for a user's wallet balance. SIGA is not part of this installation and no
// server of it runs here: every request is refused, and the portals show no SIGA balance.
using QuabeLor.Core.Types;

namespace SIGA
{
    public static class SIGAClient
    {
        public static Result<decimal?> GetSaldo(string url, string idSiga, int timeout)
        {
            return Result.Error<decimal?>("O SIGA não está disponível");
        }
    }
}
