using System;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>
    /// Whether a user may pass an access point now, and in which direction. A direction left open (Unknown, Indefinido,
    /// Auto) is out after the user's last entry of today at the place, else in. The point's rules (tblAcessoRegra) for the
    /// user's group or for everyone, at that time and direction, decide (group rules first); a point without a matching
    /// rule lets everyone pass. Without <c>validaRegras</c> (an exit an operator allows) no rule is read.
    /// </summary>
    public class AcessoUtilizador
    {
        readonly DOUtilizador _utilizador;
        readonly DOAcessoPonto _ponto;
        readonly AcessoTipos _tipo;
        readonly DateTime _data;
        readonly bool _validaRegras;

        public AcessoUtilizador(DOUtilizador utilizador, DOAcessoPonto ponto, AcessoTipos tipo, DateTime data, bool validaRegras = true)
        {
            _utilizador = utilizador;
            _ponto = ponto;
            _tipo = tipo;
            _data = data;
            _validaRegras = validaRegras;
        }

        public UserAccessResults CanAccess()
        {
            var cartao = _utilizador.CartaoAtivo;
            var result = new UserAccessResults
            {
                Utilizador = _utilizador,
                PontoAcessoID = _ponto.ID,
                CartaoID = cartao == null ? (long?)null : cartao.ID,
                UtilizadorGrupoID = _utilizador.refUtilizadorGrupo,
                AccessTypes = Sentido(),
                Permit = true,
                Motivo = ""
            };
            if (_validaRegras)
            {
                var regra = App.DB2.Query<DOAcessoRegra>()
                    .Where("refAcessoPonto = @Ponto and (refUtilizadorGrupo is null or refUtilizadorGrupo = @Grupo)" +
                           " and (HoraInicio is null or HoraInicio <= cast(@Data as time)) and (HoraFim is null or HoraFim >= cast(@Data as time))" +
                           " and (InOut is null or InOut = @InOut)")
                    .Parameters(new { Ponto = _ponto.ID, Grupo = _utilizador.refUtilizadorGrupo, Data = _data, InOut = (int)result.AccessTypes })
                    .OrderBy("refUtilizadorGrupo is null", "ID").FirstOrDefault();
                if (regra != null)
                {
                    result.Permit = regra.Permite;
                    result.Motivo = regra.Motivo ?? "";
                    result.ContaLotacao = regra.ContaLotacao;
                    result.AcessoRegraID = regra.ID;
                }
            }
            if (result.AccessTypes == AcessoTipos.Saida && _utilizador.IsAcompanhante())
                result.ChamadaAcompanhante = App.DB2.Query<DOChamadaAcompanhantes>().Where("refAcompanhante = @Acompanhante and Finalizado = 0")
                    .Parameters(new { Acompanhante = _utilizador.ID }).OrderByDescending("ID").FirstOrDefault();
            return result;
        }

        AcessoTipos Sentido()
        {
            if (_tipo != AcessoTipos.Unknown && _tipo != AcessoTipos.Indefinido && (int)_tipo != RequestAccessType.Auto) return _tipo;
            var ultimo = _ponto.refAcessoLocal.HasValue
                ? DOAcessoLocalUtilizador.GetUltimoAcessoHoje(App.DB2.FindByKey<DOAcessoLocal>(_ponto.refAcessoLocal.Value), _utilizador) : null;
            return ultimo != null && ultimo.AcessoTipo == AcessoTipos.Entrada ? AcessoTipos.Saida : AcessoTipos.Entrada;
        }
    }
}
