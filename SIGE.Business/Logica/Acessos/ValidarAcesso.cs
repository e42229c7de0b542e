/*
 * Validates a presentation at an access point from one of three identifiers: card serial, card
 * number, or a user QR code. Each is resolved to a card and/or user, then funnels into Validar.
 * Validar asks AcessoUtilizador for the decision and writes a DOUtilizadorAcesso row for every
 * attempt, granted, refused or unidentified. The caller gets the same result object that was
 * recorded.
 */
using System;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.QRCode;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>The gatekeeper's check of a card (by serial or number) or a user's QR code at an access point; each check is recorded.</summary>
    public static class ValidarAcesso
    {
        public static UserAccessResults PorSerialCartao(string serial, long pontoAcessoID, AcessoTipos tipo, DateTime data)
        {
            return Validar(DOCartao.GetBySerial(serial), null, pontoAcessoID, tipo, data, "Cartão não registado");
        }

        public static UserAccessResults PorNumeroCartao(long numeroCartao, long pontoAcessoID, AcessoTipos tipo, DateTime data)
        {
            return Validar(DOCartao.GetValidoByCardNumber(numeroCartao), null, pontoAcessoID, tipo, data, "Cartão não registado");
        }

        public static UserAccessResults PorQRCode(string qrcode, long pontoAcessoID, AcessoTipos tipo, DateTime data)
        {
            // A QR code that fails to decode or carries no user ID leaves the user null, so the
            // attempt is refused and logged as an invalid QR code.
            var id = QRCodeAccess.GetUtilizadorID(qrcode);
            var utilizador = id.Ok && id.Value.HasValue ? DOUtilizador.GetById(id.Value.Value) : null;
            return Validar(null, utilizador, pontoAcessoID, tipo, data, "QRCode não é válido");
        }

        static UserAccessResults Validar(DOCartao cartao, DOUtilizador utilizador, long pontoAcessoID, AcessoTipos tipo, DateTime data, string desconhecido)
        {
            // A user passed in directly takes precedence; otherwise the user comes from the card,
            // and an unknown card gives null.
            utilizador = utilizador ?? (cartao == null ? null : cartao.Utilizador);
            var ponto = App.DB2.FindByKey<DOAcessoPonto>(pontoAcessoID);
            var result = new AcessoUtilizador(utilizador, ponto, tipo, data).CanAccess();
            // This replaces whatever reason CanAccess gave, so an unidentified presentation is
            // logged with the caller's "unknown" text.
            if (utilizador == null) result.Motivo = desconhecido;
            // The insert happens for every outcome. An unknown access point is stored with null
            // point and place references rather than being rejected.
            App.DB2.Insert(new DOUtilizadorAcesso
            {
                refUtilizador = utilizador == null ? (long?)null : utilizador.ID,
                refCartao = cartao == null ? (long?)null : cartao.ID,
                refPontoAcesso = ponto == null ? (long?)null : ponto.ID,
                refLocal = ponto == null ? null : ponto.refAcessoLocal,
                refAcessoRegra = result.AcessoRegraID,
                refGrupoUtilizador = result.UtilizadorGrupoID,
                Data = data, Hora = data, InOut = tipo, Manual = false,
                TipoAcesso = result.Permit ? AccessValidation.Ok : AccessValidation.NotAuth,
                Motivo = result.Motivo
            });
            // The result is returned even if the insert fails, since the insert's outcome is not
            // checked.
            return result;
        }
    }
}
