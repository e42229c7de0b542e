using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A user's attempt to be served by a service of the canteen (take-away ...): recorded in the canteen's log
    /// (logAcessoRefeitorio) with the service, whether it was served and why not.</summary>
    public static class DOAcessoRefeitorio
    {
        public static void RegistoAcesso(long utilizadorID, RefeitorioServicos servico, bool valido, string motivo)
        {
            DOlogAcessoRefeitorio.RegistoAcesso(utilizadorID, valido, 0, null, motivo, servico);
        }
    }
}
