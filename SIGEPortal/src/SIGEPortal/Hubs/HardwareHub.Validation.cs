/*
 * Checks whether a card read or a user may pass an access point or take a meal, and builds the
 * records that follow from it. ValidateAccess and ValidateRefeicao run an ordered chain of checks.
 * Each returns a Tuple whose Item1 is true only when every check passes; Item2 is the result sent
 * back, and on failure it holds a localized reason and, for some failures, the person's name,
 * number and photo URL. The GetRefeicaoResultByRefeitorio overloads run ValidateRefeicao first,
 * and only on success pass its timestamp, the user and the candidate refectory IDs to
 * RefeitorioHelper.ValidaConsumoRefeicao. GetLoginResult stores a DOCartaoLogin row keyed by a
 * fresh GUID, and the log helpers tag every line with the hub and client.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

using Microsoft.AspNet.SignalR;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.Enums;

using NLog;
using SIGE.Business.Logica.Acessos;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Apps.Security;
using SIGE.Business;

using SIGE.Business.Enums;
using SIGE.Business.Logica;
using SIGE.Business.Logica.Refeicoes;
using E = SIGE.Business.Enums;
using SIGE.Business.SignalR;
using SIGE.Business.Logica.Refeitorio;

namespace SIGEPortal.Hubs
{
    public partial class HardwareHub : Hub
    {

        #region ExtraMethods
        /// <summary>
        /// On a null card it returns Ok = false with a message and writes nothing. Otherwise it
        /// first inserts an active DOCartaoLogin row stamped with the database clock, then returns
        /// that same GUID string as Value.Type, so the caller receives the hash that was stored.
        /// </summary>
        private Result<NameTypeIdentity<string>> GetLoginResult(DOCartao cartao)
        {
            if (cartao == null)
                return new Result<NameTypeIdentity<string>>() { Ok = false, Message = "Cartao não existe" };
            else
            {
                var hash = Guid.NewGuid();
                App.DB2.Insert(new DOCartaoLogin()
                {
                    Activo = true,
                    Data = App.DB2.Now,
                    Hash = hash.ToString(),
                    refCartao = cartao.CartaoID,
                });
                // ID is always 0 and Name is the card number as text; a card with no number gives
                // "0".
                return new Result<NameTypeIdentity<string>>() { Ok = true, Message = "", Value = new NameTypeIdentity<string>() { ID = 0, Name = cartao.CardNumber.GetValueOrDefault().ToString(), Type = hash.ToString() } };
            }
        }

        /// <summary>
        /// Same flow as the card overload, but the login row points at the user's active card, or
        /// at 0 when the user has none. Name is the user's CardNumber string, or empty when it is
        /// null.
        /// </summary>
        private Result<NameTypeIdentity<string>> GetLoginResult(DOUtilizador user)
        {
            if (user == null)
                return new Result<NameTypeIdentity<string>>() { Ok = false, Message = "Utilizador não existe" };
            else
            {
                var hash = Guid.NewGuid();
                App.DB2.Insert(new DOCartaoLogin()
                {
                    Activo  = true,
                    Data    = App.DB2.Now,
                    Hash    = hash.ToString(),
                    refCartao = (user.CartaoAtivo != null) ? user.CartaoAtivo.ID : 0,
                });
                return new Result<NameTypeIdentity<string>>() { Ok = true, Message = "", Value = new NameTypeIdentity<string>() { ID = 0, Name = user.CardNumber ?? "", Type = hash.ToString() } };
            }
        }

        /// <summary>
        /// Checks the user, then asks RefeitorioHelper to judge the meal against every refectory ID
        /// from DORefeitorio.All(), not only those of this post.
        /// </summary>
        private RefeicaoResult GetRefeicaoResultByRefeitorio(long periodoId, long turnoId, DOUtilizador utilizador, RefeitorioModos modo)
        {
            var validated = ValidateRefeicao(utilizador);
            if (validated.Item1)
            {
                var filter = DORefeitorio.All().Select(o => o.ID).ToList();
                // The validation's dateAccess is passed as the consumption time, so validation and
                // consumption use the same instant.
                var items = new RefeitorioHelper().ValidaConsumoRefeicao(validated.Item2.dateAccess, filter, periodoId, utilizador, turnoId, modo);
                return items.Value.RefeicaoResult;
            }
            else
            {
                // On rejection the result is stamped again with the database clock just before it
                // is returned, and no refectory lookup is made.
                validated.Item2.dateAccess = App.DB2.Now;
                return validated.Item2;
            }
        }

        /// <summary>
        /// Card variant: the candidate refectories are only those linked to the current post,
        /// App.PostoID, and the consumer is the card's user.
        /// </summary>
        private RefeicaoResult GetRefeicaoResultByRefeitorio(long periodoId, long turnoId, string card, DOCartao cartao, RefeitorioModos modo)
        {
            var validated = ValidateRefeicao(card, cartao);
            if (validated.Item1)
            {
                var filter = DORefeitorio.GetIDRefeitoriosByPostoID(App.PostoID);
                // cartao.Utilizador is never null here, because ValidateRefeicao fails for a null
                // card and for a card without a user.
                var items = new RefeitorioHelper().ValidaConsumoRefeicao(validated.Item2.dateAccess, filter, periodoId, cartao.Utilizador, turnoId, modo);
                return items.Value.RefeicaoResult;
            }
            else
            {
                validated.Item2.dateAccess = App.DB2.Now;
                return validated.Item2;
            }
        }

        /// <summary>
        /// Checks the card, then judges the meal for one given refectory through the overload of
        /// ValidaConsumoRefeicao that takes a single ID plus the fixed arguments 1, false and true.
        /// </summary>
        private RefeicaoResult GetRefeicaoResultByRefeitorio([ParameterValidation(FilterTypes.Refeitorio)]long refeitorioID, long periodoId, long turnoId, string card, DOCartao cartao, RefeitorioModos modo)
        {
            var validated = ValidateRefeicao(card, cartao);
            if (validated.Item1)
            {
                var items = new RefeitorioHelper().ValidaConsumoRefeicao(validated.Item2.dateAccess, refeitorioID, periodoId,
                    cartao.Utilizador, turnoId, 1, false, modo, true);
                return items.Value.RefeicaoResult;
            }
            else
            {
                validated.Item2.dateAccess = App.DB2.Now;
                return validated.Item2;
            }
        }

        /// <summary>
        /// User variant for one refectory; unlike the other overloads, the mode is not a parameter
        /// but is read from App.Parametros.Refeitorio.RefeitorioModo.
        /// </summary>
        private RefeicaoResult GetRefeicaoResultByRefeitorio([ParameterValidation(FilterTypes.Refeitorio)]long refeitorioID, long periodoId, long turnoId, DOUtilizador user)
        {
            var validated = ValidateRefeicao(user);
            if (validated.Item1)
            {
                var items = new RefeitorioHelper().ValidaConsumoRefeicao(validated.Item2.dateAccess, refeitorioID, periodoId,
                    user, turnoId, 1, false, App.Parametros.Refeitorio.RefeitorioModo, true);
                return items.Value.RefeicaoResult;
            }
            else
            {
                validated.Item2.dateAccess = App.DB2.Now;
                return validated.Item2;
            }
        }
        
        /// <summary>
        /// Card-based access check. Only the two card-state failures below also set userId, name,
        /// number and imageUrl; every other failure returns just the reason and dateAccess.
        /// </summary>
        private Tuple<bool, AccessResult> ValidateAccess(string card, DOCartao cartao)
        {
            var result = new AccessResult();
            // Set before any check, so both passing and failing results carry the time the read
            // was judged.
            result.dateAccess = App.DB2.Now;


            // Checks run in this order and the first match decides the reason: unknown card, card
            // without a user, inactive user, user not enrolled in the current school year (no
            // UtilizadorAnoLetivo, or its ID is 0), expired validity, then card state.
            if (cartao == null)
            {
                // Only the raw serial is logged, because there is no card to take a number from.
                LogDebug(string.Format("NewCard:serial={0}=>Cartão não encontrado", card));
                result.reason = MioResources.Strings.CartaoNaoRegistado;
                return Tuple.Create(false, result);
            }
            else if (cartao.Utilizador == null)
            {
                LogDebug(string.Format("NewCard:card={0},serial={1}=>Cartão sem utilizador", cartao.CardNumber, card));
                result.reason = MioResources.Strings.CartaoSemUtilizadorAtribuido;
                return Tuple.Create(false, result);
            }
            else if (cartao.Utilizador.Estado == E.UtilizadorEstados.Inativo)
            {
                LogDebug("NewCard: utilizador inativo");
                result.reason = MioResources.Strings._UtilizadorInativo;
                return Tuple.Create(false, result);
            }
            else if (cartao.Utilizador.UtilizadorAnoLetivo == null || cartao.Utilizador.UtilizadorAnoLetivo.ID == 0)
            {
                LogDebug("NewCard: utilizador não está inscrito no ano letivo atual");
                result.reason = MioResources.Strings.Aluno_nao_esta_matriculado_no_ano_letivo_atual;
                return Tuple.Create(false, result);
            }
            else if ((cartao.Tipo == CartaoTipos.Utilizador && cartao.Utilizador == null) || (cartao.Tipo == CartaoTipos.Grupo &&  cartao.Utilizador == null))
            {
                LogDebug("NewCard: Cartão sem utilizador atribuído");
                result.reason = MioResources.Strings.CartaoSemUtilizadorAtribuido;
                return Tuple.Create(false, result);
            }
            else if (cartao.ValidadeExpirada())
            {
                LogDebug(string.Format("NewCard:card={0},serial={1}=>Cartão com validade expirada", cartao.CardNumber, card));
                result.reason = MioResources.Strings.CartaoComValidadeExpirada;
                if (cartao.Utilizador != null)
                {
                    result.userId = cartao.Utilizador.ID;
                    result.name = cartao.Utilizador.Nome;
                    result.number = cartao.CardNumber.Value;
                    // Here the photo URL always uses refImagem; the user-based overloads switch to
                    // a default image when refImagem is 0 or less.
                    result.imageUrl = "../Imagem/View/" + cartao.Utilizador.refImagem.ToString();
                }
                return Tuple.Create(false, result);
            }
            else if (cartao.Estado.GetValueOrDefault(CartaoEstados.Anulado) != CartaoEstados.Activo)
            {
                // Reached when Estado is anything but Activo; a null Estado is mapped to Anulado,
                // so a card with no state is also refused as inactive.
                LogDebug(string.Format("NewCard:card={0},serial={1}=>Cartão desativado", cartao.CardNumber, card));
                result.reason = MioResources.Strings.CartaoInativo;
                if (cartao.Utilizador != null)
                {
                    result.userId = cartao.Utilizador.ID;
                    result.name = cartao.Utilizador.Nome;
                    result.number = cartao.CardNumber.Value;
                    result.imageUrl = "../Imagem/View/" + cartao.Utilizador.refImagem.ToString();
                }
                return Tuple.Create(false, result);
            }
            // On success reason, name and photo stay unset, and only dateAccess is filled.
            return Tuple.Create(true, result);
        }

        /// <summary>
        /// User-based access check for when no card read is involved. A null user fails without
        /// logging. The card checks apply only when CartaoAtivo is set, so a user with no active
        /// card passes them. Every failure except a null user and a missing enrolment fills name,
        /// number and photo, but none sets userId.
        /// </summary>
        private Tuple<bool, AccessResult> ValidateAccess(DOUtilizador Utilizador)
        {
            var result = new AccessResult();
            result.dateAccess = App.DB2.Now;


            if (Utilizador == null)
            {
                result.reason = MioResources.Strings.Utilizador_nao_encontrado;
                return Tuple.Create(false, result);
            }
            else if (Utilizador.Estado == E.UtilizadorEstados.Inativo)
            {
                LogDebug("NewCard: utilizador inativo");
                result.reason = MioResources.Strings._UtilizadorInativo;
                result.name = Utilizador.Nome;
                // number is parsed from the CardNumber string, so that string must hold an
                // integer.
                result.number = int.Parse(Utilizador.CardNumber);
                // A photo ID above 0 links to the stored image; otherwise the unknown-user
                // placeholder is used, so refImagem 0 gives the SVG.
                result.imageUrl = (Utilizador.refImagem > 0) ? "../Imagem/View/" + Utilizador.refImagem.ToString() : "../Content/images/utilizador_foto_desconhecido_padding.svg";
                return Tuple.Create(false, result);
            }
            else if (Utilizador?.UtilizadorAnoLetivo == null || Utilizador?.UtilizadorAnoLetivo.ID == 0)
            {
                LogDebug("NewCard: utilizador não está inscrito no ano letivo atual");
                result.reason = MioResources.Strings.Aluno_nao_esta_matriculado_no_ano_letivo_atual;
                return Tuple.Create(false, result);
            }
            else if (Utilizador.CartaoAtivo != null && (Utilizador.CartaoAtivo.Tipo == CartaoTipos.Utilizador || Utilizador.CartaoAtivo.Tipo == CartaoTipos.Grupo) && Utilizador.CartaoAtivo.Utilizador == null)
            {
                // Reached only when the active card is of type Utilizador or Grupo yet has no user
                // attached.
                LogDebug("NewCard: Cartão sem utilizador atribuído");
                result.reason = MioResources.Strings.CartaoSemUtilizadorAtribuido;
                result.name = Utilizador.Nome;
                result.number = int.Parse(Utilizador.CardNumber);
                result.imageUrl = (Utilizador.refImagem > 0) ? "../Imagem/View/" + Utilizador.refImagem.ToString() : "../Content/images/utilizador_foto_desconhecido_padding.svg";
                return Tuple.Create(false, result);
            }
            else if (Utilizador.CartaoAtivo != null && Utilizador.CartaoAtivo.ValidadeExpirada())
            {
                LogDebug(string.Format("Cartão com validade expirada: {0}", Utilizador.CardNumber));
                result.reason = MioResources.Strings.CartaoComValidadeExpirada;
                result.name = Utilizador.Nome;
                result.number = int.Parse(Utilizador.CardNumber);
                result.imageUrl = (Utilizador.refImagem > 0) ? "../Imagem/View/" + Utilizador.refImagem.ToString() : "../Content/images/utilizador_foto_desconhecido_padding.svg";
                return Tuple.Create(false, result);
            }
            else if (Utilizador.CartaoAtivo != null && Utilizador.CartaoAtivo.Estado.GetValueOrDefault(CartaoEstados.Anulado) != CartaoEstados.Activo)
            {
                LogDebug(string.Format("Cartão desativado: {0}", Utilizador.CartaoAtivo.CardNumber));
                result.reason = MioResources.Strings.CartaoInativo;
                result.name = Utilizador.Nome;
                result.number = int.Parse(Utilizador.CardNumber);
                result.imageUrl = (Utilizador.refImagem > 0) ? "../Imagem/View/" + Utilizador.refImagem.ToString() : "../Content/images/utilizador_foto_desconhecido_padding.svg";
                return Tuple.Create(false, result);
            }
            return Tuple.Create(true, result);
        }

        /// <summary>
        /// Meal counterpart of the card-based ValidateAccess, returning a RefeicaoResult. It has no
        /// separate card-type check and never sets userId.
        /// </summary>
        private Tuple<bool, RefeicaoResult> ValidateRefeicao(string card, DOCartao cartao)
        {
            var result = new RefeicaoResult();
            result.dateAccess = App.DB2.Now;

            if (cartao == null)
            {
                LogDebug(string.Format("NewCard:serial={0}=>Cartão não encontrado", card));
                result.reason = MioResources.Strings.CartaoNaoRegistado;
                return Tuple.Create(false, result);
            }
            else if (cartao.Utilizador == null)
            {
                LogDebug(string.Format("NewCard:card={0},serial={1}=>Cartão sem utilizador", cartao.CardNumber, card));
                result.reason = MioResources.Strings.CartaoSemUtilizadorAtribuido;
                return Tuple.Create(false, result);
            }
            else if (cartao.Utilizador?.Estado == E.UtilizadorEstados.Inativo)
            {
                LogDebug("NewCard: utilizador inativo");
                result.reason = MioResources.Strings._UtilizadorInativo;
                return Tuple.Create(false, result);
            }
            else if (cartao.Utilizador?.UtilizadorAnoLetivo == null || cartao.Utilizador?.UtilizadorAnoLetivo.ID == 0)
            {
                LogDebug("NewCard: utilizador não está inscrito no ano letivo atual");
                result.reason = MioResources.Strings.Aluno_nao_esta_matriculado_no_ano_letivo_atual;
                return Tuple.Create(false, result);
            }
            else if (cartao.ValidadeExpirada())
            {
                LogDebug(string.Format("NewCard:card={0},serial={1}=>Cartão com validade expirada", cartao.CardNumber, card));
                result.reason = MioResources.Strings.CartaoComValidadeExpirada;
                if (cartao.Utilizador != null)
                {
                    result.name = cartao.Utilizador.Nome;
                    result.number = cartao.CardNumber.Value;
                    result.imageUrl = "../Imagem/View/" + cartao.Utilizador.refImagem.ToString();
                }
                return Tuple.Create(false, result);
            }
            else if (cartao.Estado.GetValueOrDefault(CartaoEstados.Anulado) != CartaoEstados.Activo)
            {
                LogDebug(string.Format("NewCard:card={0},serial={1}=>Cartão desativado", cartao.CardNumber, card));
                result.reason = MioResources.Strings.CartaoInativo;
                if (cartao.Utilizador != null)
                {
                    result.name = cartao.Utilizador.Nome;
                    result.number = cartao.CardNumber.Value;
                    result.imageUrl = "../Imagem/View/" + cartao.Utilizador.refImagem.ToString();
                }
                return Tuple.Create(false, result);
            }
            return Tuple.Create(true, result);
        }

        /// <summary>
        /// Meal counterpart of the user-based ValidateAccess, with the same order of checks and the
        /// same placeholder photo rule, but without the card-type check.
        /// </summary>
        private Tuple<bool, RefeicaoResult> ValidateRefeicao(DOUtilizador Utilizador)
        {
            var result = new RefeicaoResult();
            result.dateAccess = App.DB2.Now;


            if (Utilizador == null)
            {
                LogDebug(string.Format("ValidateRefeicao sem utilizador"));
                result.reason = MioResources.Strings.Utilizador_nao_encontrado;
                return Tuple.Create(false, result);
            }
            else if (Utilizador.Estado == E.UtilizadorEstados.Inativo)
            {
                LogDebug("NewCard: utilizador inativo");
                result.reason = MioResources.Strings._UtilizadorInativo;
                result.name = Utilizador.Nome;
                result.number = int.Parse(Utilizador.CardNumber);
                result.imageUrl = (Utilizador.refImagem > 0) ? "../Imagem/View/" + Utilizador.refImagem.ToString() : "../Content/images/utilizador_foto_desconhecido_padding.svg";
                return Tuple.Create(false, result);
            }
            else if (Utilizador?.UtilizadorAnoLetivo == null || Utilizador?.UtilizadorAnoLetivo.ID == 0)
            {
                LogDebug("NewCard: utilizador não está inscrito no ano letivo atual");
                result.reason = MioResources.Strings.Aluno_nao_esta_matriculado_no_ano_letivo_atual;
                return Tuple.Create(false, result);
            }
            else if (Utilizador.CartaoAtivo != null && Utilizador.CartaoAtivo.ValidadeExpirada())
            {
                LogDebug(string.Format("NewCard:Cartão com validade expirada{0}", Utilizador.CardNumber));
                result.reason = MioResources.Strings.CartaoComValidadeExpirada;
                if (Utilizador != null)
                {
                    result.name = Utilizador.Nome;
                    result.number = int.Parse(Utilizador.CardNumber);
                    result.imageUrl = (Utilizador.refImagem > 0) ? "../Imagem/View/" + Utilizador.refImagem.ToString() : "../Content/images/utilizador_foto_desconhecido_padding.svg";
                }
                return Tuple.Create(false, result);
            }
            else if (Utilizador.CartaoAtivo != null && Utilizador.CartaoAtivo.Estado.GetValueOrDefault(CartaoEstados.Anulado) != CartaoEstados.Activo)
            {
                LogDebug(string.Format("NewCard:card={0}=>Cartão desativado", Utilizador.CartaoAtivo.CardNumber));
                result.reason = MioResources.Strings.CartaoInativo;
                if (Utilizador != null)
                {
                    result.name = Utilizador.Nome;
                    result.number = int.Parse(Utilizador.CardNumber);
                    result.imageUrl = (Utilizador.refImagem > 0) ? "../Imagem/View/" + Utilizador.refImagem.ToString() : "../Content/images/utilizador_foto_desconhecido_padding.svg";
                }
                return Tuple.Create(false, result);
            }
            return Tuple.Create(true, result);
        }

        /// <summary>
        /// The caller must pass a card that has a user, since cartao.Utilizador is read without a
        /// check. A card with no number yields CardNumber 0, and the serial defaults to an empty
        /// string.
        /// </summary>
        private SimpleUserInfo FillUserInfo(DOCartao cartao, string serial = "")
        {
            return new SimpleUserInfo()
            {
                UserId      = cartao.Utilizador.UtilizadorID,
                CardNumber  = cartao.CardNumber.GetValueOrDefault(),
                Serial      = serial,
            };
        }

        /// <summary>
        /// A null CardNumber maps to 0, any other value is parsed as an integer, and no serial is
        /// set.
        /// </summary>
        private SimpleUserInfo FillUserInfo(DOUtilizador Utilizador)
        {
            return new SimpleUserInfo()
            {
                UserId      = Utilizador.UtilizadorID,
                CardNumber  = (Utilizador.CardNumber == null) ? 0 : int.Parse(Utilizador.CardNumber),
            };
        }

        /// <summary>
        /// Builds the access row for a decided passage without saving it: nearly every field comes
        /// from the UserAccessResults, the location from the access point, and the time from the
        /// database clock.
        /// </summary>
        private DOUtilizadorAcesso FillUtilizadorAcesso(UserAccessResults uar, DOAcessoPonto ap)
        {
            var acesso = new DOUtilizadorAcesso();
            // Read once, so Data and Hora hold exactly the same instant.
            var date = App.DB2.Now;

            acesso.Data = date;
            acesso.Hora = date;
            acesso.InOut = uar.AccessTypes;
            acesso.Manual = false;
            // The operator's name is used when one is set, otherwise an empty string.
            acesso.Operador = (App.Operador == null) ? "" : App.Operador.Name;
            acesso.Motivo = uar.Motivo;
            // Permit true maps to OK and false to NOK, stored as a nullable AccessValidation.
            acesso.TipoAcesso = (uar.Permit) ? (AccessValidation?)AccessValidation.OK : (AccessValidation?)AccessValidation.NOK;
            acesso.ContaLotacao = uar.ContaLotacao;
            acesso.refAcessoRegra = uar.AcessoRegraID;
            acesso.refCartao = uar.CartaoID;
            // uar.Utilizador must not be null, since its ID is read directly.
            acesso.refUtilizador = uar.Utilizador.ID;
            acesso.refGrupoUtilizador = uar.UtilizadorGrupoID;
            acesso.refLocal = ap.refAcessoLocal;
            acesso.refPontoAcesso = uar.PontoAcessoID;
            return acesso;
        }

        public bool Check()
        {
            return true;
        }

        public bool Check2()
        {
            NewAccessDetected("010FB12CB5", true, 1, QuabeLor.Core.Enums.AcessoTipos.Entrada, QuabeLor.Core.Enums.AcessoTipos.Saida);
            return true;
        }


        #endregion

        #region logs

        /// <summary>
        /// Each line is pipe-joined, such as
        /// "HardwareHub|&lt;ClientName&gt;|&lt;ClientType&gt;|NewCard: utilizador inativo";
        /// LogDebug and LogError use the same layout at their own levels.
        /// </summary>
        private void LogInfo(string str)
        {
            Log.Info(string.Join("|", "HardwareHub", ClientName, ClientType, str));
        }

        private void LogDebug(string str)
        {
            Log.Debug(string.Join("|", "HardwareHub", ClientName, ClientType, str));
        }

        private void LogError(string str)
        {
            Log.Error(string.Join("|", "HardwareHub", ClientName, ClientType, str));
        }

        #endregion

        #region (IN) Events

        /// <summary>
        /// Deletes every cached scope whose name starts with "Parameters"; RefreshSecurity does the
        /// same for "Security".
        /// </summary>
        public void RefreshParameters()
        {
            CacheLogic.Cache.DeleteScopeStartWith("Parameters");
        }

        public void RefreshSecurity()
        {
            CacheLogic.Cache.DeleteScopeStartWith("Security");
        }
        #endregion
        #region (OUT) Events

        /// <summary>
        /// Sends Open to the other connections in the group named StartGroupHardwareHub followed by
        /// the ID, so hardware 7 targets the prefix plus "7"; the calling connection is left out.
        /// </summary>
        public void Open(long hardwareID)
        {
            Clients.OthersInGroup(StartGroupHardwareHub + hardwareID.ToString()).Open(hardwareID);
        }
        #endregion
    }
}
