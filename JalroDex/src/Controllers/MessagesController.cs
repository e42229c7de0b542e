/*
 * Exposes an MVC controller for a user's internal messages: inbox and sent grids, reading one
 * message in full, soft deletion, composing, an unread count and a pending notice. Grid actions
 * hand the Kendo DataSourceRequest to ToDataSourceResult, and single-message actions wrap their
 * payload in a Result before returning JSON. Composing checks every chosen recipient against the
 * list from GetDestinatarios or GetDestinatarioByMessageId. The UI dropdown gets its list from
 * those same methods through GetDestinatariosCall. A send then saves one origin row, one sent row
 * for the author and one destination row per recipient inside a single transaction scope.
 * OnActionExecuting gates every action on a site parameter and the operator's account kind.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using System.ComponentModel.Composition;
using QuabeLor.Pages.Extensions;
using JalroDex.Models;
using SIGE.Pages.ViewModels;
using System.Transactions;
using SIGE.Business.Data.Projections;
using JalroDex.Filters;
using QuabeLor.Core.Types;
using SIGE.Business.Logica.Autenticacao;
using SIGE.Business.Data2;
using SIGE.Business.Enums;
using QuabeLor.Core.Models;

namespace JalroDex.Controllers
{
    /// <summary>
    /// Authorize means anonymous requests are rejected before any action runs, and the MEF Export
    /// attribute lets the controller be discovered as an IController through composition.
    /// </summary>
    [Authorize]
    [Export(typeof(IController))]
    public class MessagesController : Controller
    {
        #region Mensagens

        [MenuType(JalroDex.Enums.MainMenuTipos.Mensagens)]
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult _Inbox()
        {
            // Ajax loads get the view without a layout so it can be injected into the messages
            // page, while a direct browser request renders the same cshtml as a full page.
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Messages/_Inbox.cshtml");

            return View("~/Views/Messages/_Inbox.cshtml");
        }

        [MenuType(JalroDex.Enums.MainMenuTipos.Mensagens)]
        public ActionResult GetMensagensRecebidas([DataSourceRequest] DataSourceRequest request)
        {
            long currentUserId = this.UserID();
                // The received-messages query is scoped to the current user and whether they are a
                // guardian account, so the grid can only page, sort and filter within that user's
                // own rows.
                var query = DOMensagemDestino.GetMensagensRecebidasByUtilizadorID(this.UserID(), this.GetIsEncarregado()).WithNoLock();
                // ToDataSourceResult applies the grid's paging, sorting and filtering to the query
                // and projects each row into the lightweight view model without the message body.
                var result = query.ToDataSourceResult(
                        request,
                        m => new MensagemSimplesViewModel(m.MensagemDestinoID, m.DataEnvio, m.NomeRemetente, m.refImagemUtilizador, m.Assunto, m.FlagLida, m.MensagemOrigemID)
                    );
                return Json(result, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [MenuType(JalroDex.Enums.MainMenuTipos.Mensagens)]
        public ActionResult GetMensagemRecebidaCompleta(long id)
        {
            long currentUserId = this.UserID();

            // Adding the destination ID filter to the user-scoped query means an ID that belongs
            // to another user finds no row and yields the not-found error rather than the message.
            var mensagem = SIGE.Business.Data.DOMensagemDestino.GetMensagensRecebidasByUtilizadorID(currentUserId, this.GetIsEncarregado()).Where("tblMensagemDestino.ID = @Id").Parameters(new { Id = id }).WithNoLock().ToList().Select(m => new MensagemCompletaViewModel(m.MensagemDestinoID, m.DataEnvio, m.NomeRemetente, m.refImagemUtilizador, m.Assunto, m.Texto, m.FlagLida, m.MensagemOrigemID)).FirstOrDefault();
            var result = mensagem != null ? QuabeLor.Core.Types.Result.NewOk(mensagem) : QuabeLor.Core.Types.Result.Error<MensagemCompletaViewModel>(MioResources.Strings.Mensagem_nao_encontrada);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [MenuType(JalroDex.Enums.MainMenuTipos.Mensagens)]
        public ActionResult ApagaMensagemRecebida(long id)
        {
            long currentUserId = this.UserID();

            // The lookup matches both the recipient and the destination row ID, so only the
            // caller's own copy of a received message can be selected for soft deletion.
            var mensagem = App.DB2.Query<DOMensagemDestino>().Where("refDestinatario = @UserId and ID = @Id").Parameters(new { UserId = currentUserId, Id = id }).WithNoLock().FirstOrDefault();
            // When no row matches, the same success result is returned as after a delete, so
            // repeating a delete looks identical to the caller.
            if (mensagem == null)
                return Json(Result.NewOk("Mensagem apagada"), JsonRequestBehavior.AllowGet);
            App.DB2.SoftDelete(mensagem);

            return Json(Result.NewOk("Mensagem apagada"), JsonRequestBehavior.AllowGet);
        }

        public ActionResult _Sent()
        {
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Messages/_Sent.cshtml");

            return View("~/Views/Messages/_Sent.cshtml");
        }

        [MenuType(JalroDex.Enums.MainMenuTipos.Mensagens)]
        public ActionResult GetMensagensEnviadas([DataSourceRequest] DataSourceRequest request)
        {
            long currentUserId = this.UserID();
            // Passes 0 as the second argument, whereas GetMensagemEnviadaCompleta passes the
            // message ID in that position.
            var query = DOMensagemEnviada.GetMensagensEnviadasByUtilizadorID(currentUserId, 0);
            var result = query.ToDataSourceResult(
                    request,
                    m => new SIGE.Business.Data.Projections.MensagemEnviada() 
                    { 
                        NumeroDeDestinatarios = m.NumeroDeDestinatarios,
                        MensagemOrigemID = m.MensagemOrigemID,
                        DataEnvio = m.DataEnvio, 
                        NomeDestinatario = m.NomeDestinatario, 
                        refImagemUtilizador = m.refImagemUtilizador, 
                        Assunto = m.Assunto
                    }
                );
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [MenuType(JalroDex.Enums.MainMenuTipos.Mensagens)]
        public ActionResult GetMensagemEnviadaCompleta(long id)
        {
            long currentUserId = this.UserID();
            // Keeps only rows whose MensagemOrigemID equals id and builds the full view model,
            // including the body text and the recipient count, from the first one.
            var mensagem = SIGE.Business.Data.DOMensagemEnviada.GetMensagensEnviadasByUtilizadorID(currentUserId, id).Where(find => find.MensagemOrigemID == id).ToList().Select(m => new MensagemCompletaViewModel(m.MensagemOrigemID, m.DataEnvio, m.NumeroDeDestinatarios, m.NomeDestinatario, m.refImagemUtilizador, m.Assunto, m.Texto, m.MensagemOrigemID)).FirstOrDefault();

            // With more than one recipient, the sender-name slot is reused to hold the names from
            // GetDestinatarios and the single avatar is cleared; with exactly one recipient, the
            // row's own name and picture are kept.
            if (mensagem != null && mensagem.NumeroDeDestinatarios > 1)
            {
                mensagem.NomeRemetente = DOMensagemEnviada.GetDestinatarios(this.UserID(), id);
                mensagem.refImagemUtilizador = null;
            }

            var result = mensagem != null ? Result.NewOk(mensagem) : Result.Error<MensagemCompletaViewModel>(MioResources.Strings.Mensagem_nao_encontrada);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [MenuType(JalroDex.Enums.MainMenuTipos.Mensagens)]
        public ActionResult ApagaMensagemEnviada(long id)
        {
            long currentUserId = this.UserID();

            // The sent row is matched by author and origin ID; only this DOMensagemEnviada row is
            // soft-deleted, and the recipients' destination rows are separate records not touched
            // here.
            var mensagem = App.DB2.Query<DOMensagemEnviada>().Where("refUtilizador = @UserId and refMensagemOrigem = @Id").WithNoLock().Parameters(new { UserId = currentUserId, Id = id }).FirstOrDefault();
            if (mensagem == null)
                return Json(Result.Error("Mensagem não encontrada."), JsonRequestBehavior.AllowGet);
            App.DB2.SoftDelete(mensagem);

            return Json(Result.NewOk("Mensagem apagada"), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [MenuType(JalroDex.Enums.MainMenuTipos.Mensagens)]
        public ActionResult SendMensagem(ComposeMessageModel dados)
        {
            // A missing or empty recipient list is rejected before any permission lookup or
            // database write.
            if (dados.Para == null || dados.Para.Count() == 0)
                return Json(Result.Error("Tem que escolher pelo menos um destinatário."), JsonRequestBehavior.AllowGet);


            // EmRespostaA holds a destination row ID from the user's inbox. For example, replying
            // to a message from user 5 allows Para {5}, but Para {5, 9} is rejected on 9, because
            // the reply list holds at most the original sender.
            if (dados.EmRespostaA > 0)
            {
                // Endereça a mensagem a quem nos enviou a mensagem:
                var destinatarios = GetDestinatarioByMessageId(this.UserID(), dados.EmRespostaA.Value); // Verificar lista de permissões
                foreach (var destinatarioId in dados.Para)
                {
                    if (destinatarios.Any(d => d.ID == destinatarioId) == false)
                        return Json(Result.Error("Não pode responder ao destinatário desta mensagem."), JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                // A new message may only go to recipients in the permitted list, and the loop
                // returns an error on the first ID that is not in it, so nothing is saved for a
                // partly invalid list.
                var destinatarios = GetDestinatarios(this.UserID(), this.GetIsEncarregado()); // Verificar lista de permissões
                foreach (var destinatarioId in dados.Para)
                {
                    if (destinatarios.Any(d => d.ID == destinatarioId) == false)
                        return Json(Result.Error("Pelo menos um destinatário não pertence à lista de destinatários permitidos."), JsonRequestBehavior.AllowGet);
                }
            }

            // All rows for one send are saved inside this scope; if any Save throws, Complete is
            // never reached.
            using (var t = App.DB2.GetTransationScope())
            {
                DOMensagemOrigem dMensagemOrigem = new DOMensagemOrigem()
                {
                    refRemetente = this.UserID(),
                    Assunto = dados.Assunto,
                    Text = dados.Corpo,
                    refMensagemTipo = (int)SIGE.Business.Enums.MensagemTipos.Mensagem,
                    DataEnvio = App.DB2.Now,
                    Validade = App.DB2.Now,
                    refEmRespostaA = dados.EmRespostaA > 0 ? App.DB2.FindByKey<DOMensagemDestino>(dados.EmRespostaA.Value, true).refMensagemOrigem : (long?)null
                };

                // The origin row must be saved first because its generated ID is the foreign key
                // for both the sent row and every destination row created below.
                App.DB2.Save(dMensagemOrigem);

                var dMensagemEnviada = new DOMensagemEnviada()
                {
                    refMensagemOrigem = dMensagemOrigem.ID,
                    refUtilizador = this.UserID(),
                };

                // A single sent row records the author's copy, which is what the Sent grid lists
                // and what ApagaMensagemEnviada soft-deletes.
                App.DB2.Save(dMensagemEnviada);

                // One destination row is saved per entry in Para, including repeated IDs, and each
                // becomes an independent inbox item with its own read state.
                foreach (long destinatarioId in dados.Para)
                {
                    var dMessageDestino = new DOMensagemDestino()
                    {
                        refMensagemOrigem = dMensagemOrigem.ID,
                        refDestinatario = destinatarioId
                    };

                    App.DB2.Save(dMessageDestino);
                }

                t.Complete();
            }

            return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
        }

        [MenuType(JalroDex.Enums.MainMenuTipos.Mensagens)]
        public ActionResult MensagensNovas_Count()
        {
            var query = DOMensagemDestino.GetMensagensRecebidasByUtilizadorID(this.UserID(), false);
            // A message counts as new when DataLeitura is null or falls in the year 1990. The
            // query is built with a fixed false for the guardian flag.
            var count = query.Where("(DataLeitura is null OR year(DataLeitura) = 1990)").Count();
            return Json(Result.NewOk(count), JsonRequestBehavior.AllowGet);
        }

        [MenuType(JalroDex.Enums.MainMenuTipos.Mensagens)]
        public ActionResult SetMensagemLidaByMensagemId(long mensagemId)
        {
            var result = DOMensagemDestino.SetMensagemLidaByMensagemId(mensagemId, this.UserID());

            return Json(Result.NewOk<bool>(result), JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetDestinatariosCall(long messageId = 0)
        {
            // A positive messageId returns the reply list for that received message, otherwise the
            // permitted-recipient list, matching the checks SendMensagem applies to the same two
            // cases.
            List<QuabeLor.Core.Types.NamedItem> result = messageId > 0 ? GetDestinatarioByMessageId(this.GetCasaUserInfo().UserId, messageId) : GetDestinatarios(this.GetCasaUserInfo().UserId, this.GetIsEncarregado());
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        private PortalUserInfo GetCasaUserInfo()
        {
            // Casts the identity to SigeWebIdentity and reads its UserInfo as PortalUserInfo,
            // which gives null rather than throwing when UserInfo is another type.
            return ((SigeWebIdentity)User.Identity).UserInfo as PortalUserInfo;
        }

        private bool GetIsEncarregado()
        {
            return GetCasaUserInfo().AccountType == AuthenticationTypes.Encarregado;
        }

        public static List<QuabeLor.Core.Types.NamedItem> GetDestinatarioByMessageId(long userId, long messageId)
        {
            List<QuabeLor.Core.Types.NamedItem> result = new List<QuabeLor.Core.Types.NamedItem>();
            // Joins user, origin and destination so the result is the sender of destination row
            // messageId, and only if that row is addressed to userId; otherwise the list comes
            // back empty.
            DOUtilizador u = App.DB2.Query<DOUtilizador>().InnerJoin<DOMensagemOrigem>("tblMensagemOrigem.refRemetente = tblUtilizador.UtilizadorID", "", true, true).InnerJoin<DOMensagemDestino>("tblMensagemDestino.refMensagemOrigem = tblMensagemOrigem.ID", "", true, true).Where("tblMensagemDestino.refDestinatario = @RefDestinatario and tblMensagemDestino.ID = @MessageRegistryId").Parameters(new
            {
                RefDestinatario = userId,
                MessageRegistryId = messageId
            }).WithNoLock().FirstOrDefault();
            if (u != null)
            {
                result.Add(new QuabeLor.Core.Types.NamedItem(u.ID, u.Nome));
            }
            return result;
        }

        public static List<QuabeLor.Core.Types.NamedItem> GetDestinatarios(long userId, bool isEncarregado)
        {
            List<QuabeLor.Core.Types.NamedItem> destinatarios = new List<QuabeLor.Core.Types.NamedItem>();
            SIGE.Business.Data2.IDOMensagemPermissaoAluno permissoes;
            // Guardian accounts and student accounts read their permission flags from different
            // sources, but both expose the same IDOMensagemPermissaoAluno shape used below.
            if (isEncarregado)
            {
                permissoes = DOMensagemPermissaoEncarregado.GetPermissoesDoDestinatario();
            }
            else
            {
                permissoes = DOMensagemPermissaoAluno.GetPermissoesDoDestinatario();
            }
            // Each flag is nullable and a null counts as false. Each of the three blocks adds at
            // most one entry, so the list holds zero to three recipients in the order class
            // director, account manager, school.
            if (permissoes != null)
            {
                if (permissoes.DirectorTurma.GetValueOrDefault() == true)
                {
                    DOTurma t = DOTurma.GetTurmaByUtilizadorID(userId);
                    // A user with no class, or a class with no director, yields 0, and 0 skips the
                    // entry.
                    long directorTurmaId = t == null ? 0L : t.refDirectorTurma.GetValueOrDefault();
                    if (directorTurmaId > 0L)
                    {
                        DOUtilizador directorTurma = App.DB2.FindByKey<DOUtilizador>(directorTurmaId, true);
                        // Display names carry a role suffix from resources, for example "Name
                        // (Director label)", so the dropdown shows why each recipient is allowed.
                        string nomeDT = directorTurma.Nome + " (" + MioResources.Strings.DirectorTurma + ")";
                        destinatarios.Add(new QuabeLor.Core.Types.NamedItem(directorTurmaId, nomeDT));
                    }
                }
                if (permissoes.GestorConta.GetValueOrDefault() == true)
                {
                    DOUtilizador utilizador = App.DB2.FindByKey<DOUtilizador>(userId, true);
                    // The account manager comes from the user's own record rather than the
                    // permission object; an unset reference becomes 0 and adds nothing.
                    long gestorContaId = utilizador.refGestorConta.GetValueOrDefault();
                    if (gestorContaId > 0L)
                    {
                        DOUtilizador gestorConta = App.DB2.FindByKey<DOUtilizador>(gestorContaId, true);
                        string nomeGC = gestorConta.Nome + " (" + MioResources.Strings.Gestor_de_conta + ")";
                        destinatarios.Add(new NamedItem(gestorContaId, nomeGC));
                    }
                }
                if (permissoes.Escola.GetValueOrDefault() == true)
                {
                    // The school recipient is a user ID held on the permission record itself, so
                    // it does not depend on userId.
                    long escolaUserId = permissoes.DestinatarioEscola.GetValueOrDefault();
                    if (escolaUserId > 0L)
                    {
                        DOUtilizador escola = App.DB2.FindByKey<DOUtilizador>(escolaUserId, true);
                        string nomeEscola = escola.Nome + " (" + MioResources.Strings.Instituicao + ")";
                        destinatarios.Add(new QuabeLor.Core.Types.NamedItem(escolaUserId, nomeEscola));
                    }
                }
            }           
            return destinatarios;
        }

        public static MensagemCompletaViewModel GetComunicado(long userId)
        {
            // Picks a Comunicado addressed to userId whose Validade date is today or later and
            // whose DataLeitura is null or no later than the year 2000. Dates are compared without
            // time, so a notice stays valid for its whole last day; rows are ordered by DataEnvio
            // and the first is taken.
            DOMensagemOrigem comunicado = App.DB2.Query<DOMensagemOrigem>().InnerJoin<DOMensagemDestino>("tblMensagemOrigem.ID = tblMensagemDestino.refMensagemOrigem", "", true, true).Where("tblMensagemDestino.refDestinatario = @UserId and tblMensagemOrigem.refMensagemTipo = @TipoMensagem and cast(tblMensagemOrigem.Validade as date) >= cast(getDate() as date) and (year(tblMensagemDestino.DataLeitura) <= 2000 or tblMensagemDestino.DataLeitura is null)").Parameters(new
                {
                    UserId = userId,
                    TipoMensagem = MensagemTipos.Comunicado,
                    DataLimite = 2000
                }).OrderBy(new string[]
            {
                "tblMensagemOrigem.DataEnvio"
            }).WithNoLock().FirstOrDefault();

            if (comunicado == null)
                return null;

            // The notice is returned with an empty sender name and no picture, and its origin ID
            // fills both ID arguments; with no match the method returns null.
            return new MensagemCompletaViewModel(comunicado.ID, comunicado.DataEnvio.Value, "", null, comunicado.Assunto, comunicado.Text, comunicado.ID);
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Runs before every action in this controller, so the checks below can replace any
            // action's result.
            var u = App.Operador as PortalUserInfo;

            // When the site's messages menu parameter is off or the operator is a client, the
            // action is replaced. Signed-in users are redirected to Home/Index and anonymous users
            // get a 401.
            if (App.Parametros.Web.WebMenuMensagens == false || u.IsCliente() == true)
            {
                if (User.Identity.IsAuthenticated)
                {
                    filterContext.Result = new RedirectToRouteResult(new System.Web.Routing.RouteValueDictionary(new { controller = "Home", action = "Index" }));
                }
                else
                {
                    filterContext.Result = new HttpUnauthorizedResult();
                }
            }
        }


        #endregion
    }
}
