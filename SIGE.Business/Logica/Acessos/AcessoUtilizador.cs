using System;
using System.Linq;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>
    /// Whether a user may pass an access point at a moment, and in which direction. A direction left open (Unknown, Indefinido,
    /// Auto) is out after the user's last entry of today at the place, else in. A rule (tblAcessoRegra) must open the point for
    /// the user at that time and direction: one of the point's own rules for the user's group or for everyone, or a rule given
    /// to the user, to a group of the user or the school's rule (UsaAcessoEscolar) that opens the point (the point's own first,
    /// its group's before everyone's); it allows or refuses, and the point's time profile must allow the moment (hour, weekday,
    /// holiday). Commands of a person (<c>leitura</c> false: an operator's manual pass, the app's remote opening) follow the
    /// same rules as a device's read.
    /// </summary>
    public class AcessoUtilizador
    {
        readonly DOUtilizador _utilizador;
        readonly DOAcessoPonto _ponto;
        readonly AcessoTipos _tipo;
        readonly DateTime _data;

        public AcessoUtilizador(DOUtilizador utilizador, DOAcessoPonto ponto, AcessoTipos tipo, DateTime data, bool leitura = true)
        {
            _utilizador = utilizador;
            _ponto = ponto;
            _tipo = tipo;
            _data = data;
        }

        /// <summary>A direction as the gatehouse's forms give it.</summary>
        public AcessoUtilizador(DOUtilizador utilizador, DOAcessoPonto ponto, SIGE.Business.Enums.AcessoSentidos sentido, DateTime data, bool validaRegras = true)
            : this(utilizador, ponto, (AcessoTipos)sentido, data, validaRegras)
        {
        }

        public UserAccessResults CanAccess()
        {
            var result = new UserAccessResults { AccessTypes = _tipo, Data = _data, Utilizador = _utilizador, Permit = true, Motivo = "" };
            if (_utilizador == null)
                return Recusa(result, "Utilizador desconhecido");
            if (_ponto == null)
                return Recusa(result, "Ponto de acesso desconhecido");
            var cartao = _utilizador.CartaoAtivo;
            result.PontoAcessoID = _ponto.ID;
            result.CartaoID = cartao == null ? (long?)null : cartao.ID;
            var grupo = _utilizador.Grupos.FirstOrDefault();
            result.UtilizadorGrupoID = _utilizador.refUtilizadorGrupo ?? (grupo == null ? (long?)null : grupo.refUtilizadorGrupo);
            result.AccessTypes = Sentido();
            var regra = Regra(result);
            if (regra == null)
                return Recusa(result, "Sem permissão para " + _ponto.Nome);
            result.Permit = regra.Permite;
            result.Motivo = regra.Motivo ?? "";
            result.ContaLotacao = regra.ContaLotacao;
            result.AcessoRegraID = regra.ID;
            if (result.Permit && _ponto.refAcessoRegraTimeProfile.HasValue)
            {
                var perfil = App.DB2.FindByKey<DOAcessoRegraTime>(_ponto.refAcessoRegraTimeProfile.Value);
                if (perfil != null && !Permite(perfil, _data, DOFeriado.EmFeriado(_data)))
                    return Recusa(result, "Fora do horário permitido");
            }
            if (result.AccessTypes == AcessoTipos.Saida && _utilizador.IsAcompanhante())
                result.ChamadaAcompanhante = App.DB2.Query<DOChamadaAcompanhantes>().Where("refAcompanhante = @Acompanhante and Finalizado = 0")
                    .Parameters(new { Acompanhante = _utilizador.ID }).OrderByDescending("ID").FirstOrDefault();
            return result;
        }

        /// <summary>The rule that decides: of those that open the point for the user, the one at that time and direction.</summary>
        DOAcessoRegra Regra(UserAccessResults result)
        {
            var dadas = DOAcessoRegra.RegrasUtilizador(_utilizador.ID).Concat(DOAcessoRegra.RegrasGrupo(_utilizador.ID)).ToList();
            if (_utilizador.UsaAcessoEscolar == true && _utilizador.refAcessoRegraEscolar.HasValue)
            {
                var escolar = App.DB2.FindByKey<DOAcessoRegra>(_utilizador.refAcessoRegraEscolar.Value);
                if (escolar != null) dadas.Add(escolar);
            }
            var hora = _data.TimeOfDay;
            var doPonto = App.DB2.Query<DOAcessoRegra>().Where("refAcessoPonto = @Ponto and (refUtilizadorGrupo is null or refUtilizadorGrupo = @Grupo)")
                .Parameters(new { Ponto = _ponto.ID, Grupo = _utilizador.refUtilizadorGrupo }).OrderBy("refUtilizadorGrupo is null", "ID").ToList();
            return doPonto.Concat(dadas.Where(r => r.refAcessoPonto == _ponto.ID || r.GetPontosAcesso().Any(p => p.ID == _ponto.ID)))
                .FirstOrDefault(r => (!r.HoraInicio.HasValue || r.HoraInicio <= hora) && (!r.HoraFim.HasValue || r.HoraFim >= hora) &&
                                     (!r.InOut.HasValue || r.InOut == (int)result.AccessTypes));
        }

        AcessoTipos Sentido()
        {
            if (_tipo != AcessoTipos.Unknown && (int)_tipo != RequestAccessType.Auto) return _tipo;
            var ultimo = _ponto.refAcessoLocal.HasValue
                ? DOAcessoLocalUtilizador.GetUltimoAcessoHoje(App.DB2.FindByKey<DOAcessoLocal>(_ponto.refAcessoLocal.Value), _utilizador) : null;
            return ultimo != null && ultimo.AcessoTipo == AcessoTipos.Entrada ? AcessoTipos.Saida : AcessoTipos.Entrada;
        }

        /// <summary>Whether the time profile allows the moment (the rule the access-point list applies in SQL).</summary>
        static bool Permite(DOAcessoRegraTime perfil, DateTime data, bool feriado)
        {
            if (feriado && !perfil.Feriados) return false;
            var dias = new[] { perfil.DowDom, perfil.DowSeg, perfil.DowTer, perfil.DowQua, perfil.DowQui, perfil.DowSex, perfil.DowSab };
            if (!dias[(int)data.DayOfWeek]) return false;
            return perfil.AllDay || (perfil.HoraInicio.HasValue && perfil.HoraFim.HasValue && data.TimeOfDay >= perfil.HoraInicio.Value && data.TimeOfDay <= perfil.HoraFim.Value);
        }

        static UserAccessResults Recusa(UserAccessResults result, string motivo)
        {
            result.Permit = false;
            result.Motivo = motivo;
            return result;
        }
    }
}
