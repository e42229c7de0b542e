using System;
using System.Linq;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>The outcome of an access check.</summary>
    public class UserAccessResults
    {
        public bool Permit { get; set; }
        public string Motivo { get; set; }
        public long? AcessoRegraID { get; set; }
        public long? UtilizadorGrupoID { get; set; }
        public bool ContaLotacao { get; set; }
        public AcessoTipos AccessTypes { get; set; }
        public DateTime Data { get; set; }
        public DOUtilizador Utilizador { get; set; }
    }

    /// <summary>
    /// Whether a user may pass an access point at a moment: a rule of the user, of its groups or the school's rule
    /// (UsaAcessoEscolar) must open the point, and the point's time profile must allow the moment (hour, weekday, holiday).
    /// </summary>
    public class AcessoUtilizador
    {
        readonly DOUtilizador _utilizador;
        readonly DOAcessoPonto _ponto;
        readonly AcessoTipos _tipo;
        readonly DateTime _data;
        readonly bool _contaLotacao;

        public AcessoUtilizador(DOUtilizador utilizador, DOAcessoPonto ponto, AcessoTipos tipo, DateTime data, bool contaLotacao)
        {
            _utilizador = utilizador;
            _ponto = ponto;
            _tipo = tipo;
            _data = data;
            _contaLotacao = contaLotacao;
        }

        public UserAccessResults CanAccess()
        {
            var result = new UserAccessResults { AccessTypes = _tipo, Data = _data, Utilizador = _utilizador, ContaLotacao = _contaLotacao };
            if (_utilizador == null)
                return Recusa(result, "Utilizador desconhecido");
            if (_ponto == null)
                return Recusa(result, "Ponto de acesso desconhecido");
            var regras = DOAcessoRegra.RegrasUtilizador(_utilizador.ID).Concat(DOAcessoRegra.RegrasGrupo(_utilizador.ID)).ToList();
            if (_utilizador.UsaAcessoEscolar == true && _utilizador.refAcessoRegraEscolar.HasValue)
            {
                var escolar = App.DB2.FindByKey<DOAcessoRegra>(_utilizador.refAcessoRegraEscolar.Value);
                if (escolar != null) regras.Add(escolar);
            }
            var regra = regras.FirstOrDefault(r => r.GetPontosAcesso().Any(p => p.ID == _ponto.ID));
            if (regra == null)
                return Recusa(result, "Sem permissão para " + _ponto.Nome);
            result.AcessoRegraID = regra.ID;
            var grupo = _utilizador.Grupos.FirstOrDefault();
            result.UtilizadorGrupoID = grupo == null ? (long?)null : grupo.refGrupo;
            if (_ponto.refAcessoRegraTimeProfile.HasValue)
            {
                var perfil = App.DB2.FindByKey<DOAcessoRegraTime>(_ponto.refAcessoRegraTimeProfile.Value);
                if (perfil != null && !Permite(perfil, _data, DOFeriado.EmFeriado(_data)))
                    return Recusa(result, "Fora do horário permitido");
            }
            result.Permit = true;
            result.Motivo = "Acesso permitido";
            return result;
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
