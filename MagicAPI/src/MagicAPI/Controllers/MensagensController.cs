/*
 * Exposes the messages received by a user and lets the client mark one as read. GetMensagens asks
 * DOMensagemDestino for the received messages, passing whether the caller signed in as an
 * Encarregado, and reshapes each row into an ApiMensagem. SetMensagemLidaByMensagemId passes the
 * marking straight to DOMensagemDestino.
 */
using MagicAPI.Models;
using Magic;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using System.Collections.Generic;
using SIGE.Business.Logica.Autenticacao;
using System.Security.Cryptography;
using System.Diagnostics.Eventing.Reader;
using SIGE.Business.Enums;

namespace MagicAPI.Controllers
{
    public class MensagensController : System.Web.Http.ApiController
    {
        [ApiSecurity]
        [System.Web.Http.HttpGet]
        public List<ApiMensagem> GetMensagens(long utilizadorID)
        {
            var isEncarregado = GetIsEncarregado();
            var query = DOMensagemDestino.GetMensagensRecebidasByUtilizadorID(utilizadorID, isEncarregado);
            // The IDs are crossed: Id takes MensagemOrigemID, while MensagemOrigemId takes
            // MensagemDestinoID.
            var res = query.ToList().ConvertAll(p => new ApiMensagem
            {
                Id = p.MensagemOrigemID,
                DataEnvio = p.DataEnvio,
                NomeRemetente = p.NomeRemetente,
                Assunto = p.Assunto,
                Texto = p.Texto,
                Lida = p.FlagLida,
                MensagemOrigemId = p.MensagemDestinoID
            });

            return res;
        }

        private bool GetIsEncarregado()
        {
            // The caller's identity is cast to SigeWebIdentity and its UserInfo to PortalUserInfo.
            // It is the account type of the signed-in caller, not that of utilizadorID, that
            // decides the flag.
            var wi = ((SIGE.Business.Apps.SigeWebIdentity)this.User.Identity);
            var portalUserInfo = wi.UserInfo as PortalUserInfo;
            var res = portalUserInfo.AccountType == AuthenticationTypes.Encarregado;
            return res;
        }

        [ApiSecurity]
        [System.Web.Http.HttpGet]
        public bool SetMensagemLidaByMensagemId(long mensagemOrigemId, long utilizadorID)
        {
            return DOMensagemDestino.SetMensagemLidaByMensagemId(mensagemOrigemId, utilizadorID);
        }
    }
}
