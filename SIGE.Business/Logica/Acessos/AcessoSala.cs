/*
 * Decides whether a pupil may enter a classroom. The room's class and the pupil's current-year
 * enrolment are compared in CanAccess, which also reports the pupil's active card and the reason
 * for a refusal.
 */
using System;
using QuabeLor.Core.Enums;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>Whether a pupil may enter a classroom: a room given to a class takes only that class's pupils.</summary>
    public class AcessoSala
    {
        readonly DOUtilizador _utilizador;
        readonly DOSala _sala;

        public AcessoSala(DOUtilizador utilizador, DOSala sala, DateTime data)
        {
            _utilizador = utilizador;
            _sala = sala;
        }

        public UserAccessResults CanAccess(AcessoTipos tipo)
        {
            var inscricao = _utilizador.UtilizadorAnoLetivo;
            // A room with no class admits everyone. A class room admits only users enrolled in
            // that same class, so a user with no enrolment is refused.
            var permit = !_sala.refTurma.HasValue || (inscricao != null && inscricao.refTurma == _sala.refTurma);
            // CartaoID is null when the user has no active card, which does not affect the
            // decision.
            var cartao = _utilizador.CartaoAtivo;
            return new UserAccessResults
            {
                Utilizador = _utilizador,
                CartaoID = cartao == null ? (long?)null : cartao.ID,
                AccessTypes = tipo,
                Permit = permit,
                Motivo = permit ? "" : "Sala de outra turma"
            };
        }
    }
}
