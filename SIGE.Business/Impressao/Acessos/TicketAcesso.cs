/*
 * Builds the entry ticket printed for one access record. Each line is filled from the current
 * establishment, the user, the access point, and the time and direction, in that order.
 */
using SIGE.Business.Data;
using SIGE.Business.Logica.Acessos;

namespace SIGE.Business.Impressao.Acessos
{
    /// <summary>The ticket of an entry (printed at the gatehouse when ImprimeAcesso): who, where and when.</summary>
    public class TicketAcesso : Ticket
    {
        public TicketAcesso(DOUtilizadorAcesso acesso)
        {
            var escola = DOEstablecimento.GetAtual();
            // A missing user or access point reference gives an empty line, not an error, so the
            // ticket always has the same number of lines.
            var utilizador = acesso.refUtilizador.HasValue ? DOUtilizador.GetById(acesso.refUtilizador.Value) : null;
            var ponto = acesso.refPontoAcesso.HasValue ? DOAcessoPonto.GetById(acesso.refPontoAcesso.Value) : null;
            Linha(escola == null ? "" : escola.Nome, true).Linha("Acesso", true)
                .Linha(utilizador == null ? "" : utilizador.Nome)
                .Linha(ponto == null ? "" : ponto.Nome)
                .Linha(acesso.Data.GetValueOrDefault().ToString("dd-MM-yyyy HH:mm") + "  " + (acesso.InOut.HasValue ? AccessResult.Direcao(acesso.InOut.Value) : ""));
        }
    }
}
