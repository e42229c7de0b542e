using System;
using QuabeLor.Core.Enums;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>Whether a school bus may pass an access point: it cannot come in while in, nor go out while out.</summary>
    public class AcessoPorAutocarro
    {
        readonly DOAcessoPonto _ponto;

        public AcessoPorAutocarro(DOBusAutocarro autocarro, DOAcessoPonto ponto, DateTime data)
        {
            _ponto = ponto;
        }

        public UserAccessResults CanAccess(AcessoTipos tipo, bool isDentro)
        {
            var result = new UserAccessResults { AccessTypes = tipo, PontoAcessoID = _ponto.ID, Permit = true, Motivo = "" };
            if (tipo == AcessoTipos.EntradaNoPosto && isDentro) { result.Permit = false; result.Motivo = "O autocarro já está dentro"; }
            else if (tipo == AcessoTipos.SaidaDoPosto && !isDentro) { result.Permit = false; result.Motivo = "O autocarro não está dentro"; }
            return result;
        }
    }
}
