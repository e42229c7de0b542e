/*
 * An MVC controller for a user's exit and access records. Page actions return a partial view for
 * AJAX requests and a full view otherwise. JSON actions feed Kendo grids with access history and
 * with the user's one-off early-exit authorisations, which can be created, edited, read and
 * soft-deleted. Every data query is scoped to the signed-in user's ID, so one user cannot read or
 * change another user's records. OnActionExecuting runs before each action and can turn the whole
 * controller away, depending on a web parameter and the type of operator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Transactions;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using QuabeLor.Pages.Extensions;
using MioResources;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Autenticacao;
using JalroDex.Filters;
using JalroDex.Models;

namespace JalroDex.Controllers
{
    [Authorize]
    [Export(typeof(IController))]
    public class AccessController : Controller
    {
        [MenuType(Enums.MainMenuTipos.Acessos)]
        public ActionResult Index(int Select = 1)
        {
            // The Select query value is passed through unchanged for the view to use; it defaults
            // to 1 when the request omits it.
            ViewBag.Select = Select;
            return this.IsAjaxRequest() ? this.PartialView() : this.View();
        }

        public ActionResult _History()
        {
            ViewBag.IsAcessos = true;
            return this.IsAjaxRequest() ? this.PartialView("~/Views/Access/_History.cshtml") : this.View("~/Views/Access/_History.cshtml");
        }

        public ActionResult _SpecificAuth()
        {
            return this.IsAjaxRequest() ? this.PartialView("~/Views/Access/_SpecificAuths.cshtml") : this.View("~/Views/Access/_SpecificAuths.cshtml");
        }

        public ActionResult _GeneralAuths()
        {
            // The cast assumes the signed-in identity is a SigeWebIdentity; the user ID read here
            // drives both queries below.
            var userId = ((SigeWebIdentity)this.User.Identity).UserInfo.UserId;
            var anoLectivo = DOAnoLectivo.GetAnoLectivoActivo();
            // Reads the standing exit permissions for the current user in the active school year.
            // FirstOrDefault can yield null when no row exists for that year; the view then says
            // there is nothing to show.
            var acessos = App.DB2.Query<DOUtilizadorAnoLectivo>().Where("refUtilizador = @refUtilizador AND refAnoLectivo = @refAnoLectivo")
                .Parameters(new { refUtilizador = userId, refAnoLectivo = anoLectivo.ID })
                .Columns(new[] { "tblUtilizadorAnoLectivo.refUtilizador", "tblUtilizadorAnoLectivo.AcessoLivre AS PermissaoTotal", "tblUtilizadorAnoLectivo.AcessoUltimoTempo AS UltimosTempos"
                        , "tblUtilizadorAnoLectivo.AcessoFuros AS FurosHorarios", "tblUtilizadorAnoLectivo.AcessoIntervalos AS Intervalos", "tblUtilizadorAnoLectivo.AcessoAlmoco AS HorasAlmoco"
                        , "tblUtilizadorAnoLectivo.SaidaAcompanhado as Acompanhado", "tblUtilizadorAnoLectivo.AlmocoSeg AS Segunda", "tblUtilizadorAnoLectivo.AlmocoTer AS Terca"
                        , "tblUtilizadorAnoLectivo.AlmocoQua AS Quarta", "tblUtilizadorAnoLectivo.AlmocoQui AS Quinta", "tblUtilizadorAnoLectivo.AlmocoSex AS Sexta" })
                .WithNoLock().FirstOrDefault<GeneralAuthModel>();

            var acompanhantes = DOAcessosAcompanhados.GetAcompanhantes(userId);
            // Companions are attached only when a row was found, so a null model reaches the view
            // without them.
            if (acessos != null)
                acessos.Acompanhantes = acompanhantes;

            if (this.IsAjaxRequest())
                return PartialView("~/Views/Access/_GeneralAuths.cshtml", acessos);

            return View("~/Views/Access/_GeneralAuths.cshtml", acessos);
        }

        [MenuType(Enums.MainMenuTipos.Acessos)]
        public ActionResult GetHistoryByUtilizador([DataSourceRequest] DataSourceRequest request, bool home = false)
        {
            DataSourceResult res = GetHistoryAcessosByUtilizador(request, this.UserID(), home);

            return this.Json(res, JsonRequestBehavior.AllowGet);
        }

        internal static DataSourceResult GetHistoryAcessosByUtilizador([DataSourceRequest] DataSourceRequest request, long userId, bool home = false, bool isAssiduidade = false)
        {
            // These IDs split the history into two groups: records from these access points, and
            // records from all other points.
            List<long> pontosAcesso = DOAcessoPonto.GetIdsPontosAcessoAssiduidade();
            // For this group, an empty ID list returns an empty result at once, because filtering
            // with In on no IDs would have nothing to match.
            if (isAssiduidade)
                if (!pontosAcesso.Any())
                {
                    return new DataSourceResult { Data = new List<AcessoInfo>(), Total = 0 };
                }

            BaseQuery<DOUtilizadorAcesso> query = DOUtilizadorAcesso.GetByUtilizador(userId)
                .Columns(new[] { "Data", "tblAcessoLocal.Nome as Local", "tblUtilizadorAcesso.UtilizadorAcessoID as ID", "tblUtilizadorAcesso.InOut as Tipo", "tblAcessoPonto.Nome as PontoAcesso",
                    "tblUtilizadorAcesso.TipoAcesso as Permitido", "Motivo", "Obs" });

            // This group keeps only rows from the listed points; the other group excludes them.
            // NotIn is skipped when the list is empty, so every row is kept in that case.
            if (isAssiduidade)
                query.In("refPontoAcesso", pontosAcesso);
            else
            if (pontosAcesso.Any())
                query.NotIn("refPontoAcesso", pontosAcesso);

            // The descending Data sort is added after any sorts the client sent with the request,
            // so it only orders rows those sorts leave tied.
            request.Sorts.Add(new Kendo.Mvc.SortDescriptor { Member = "Data", SortDirection = System.ComponentModel.ListSortDirection.Descending });

            // The home mode returns only the 8 newest rows. Its Total is the row count, not the
            // full history size, so a user with 20 records gets 8 rows and Total 8.
            if (home)
            {
                query.OrderByDescending("Data");
                query.Top(8);
                var list = query.ToList<AcessoInfo>();

                return new DataSourceResult { Data = list, Total = list.Count };
            }
            else
            {
                // The paged grid path hands paging, filtering and the sorts above to
                // ToDataSourceResult, which also computes the real total.
                query.WithNoLock();
                DataSourceResult res = query.ToDataSourceResult<DOUtilizadorAcesso, AcessoInfo>(request);
                return res;
            }
        }

        public ActionResult GetSpecificAuthsByUtilizador([DataSourceRequest] DataSourceRequest request)
        {
            var userId = this.UserID();

            BaseQuery<DOUtilizadorSaidaAutorizada> query = DOUtilizadorSaidaAutorizada.GetSpecificAuthsByUtilizador(userId, SaidaAutorizadaTipos.SaidaAntecedencia);

            // Nullable columns are flattened with GetValueOrDefault, so a missing date or time
            // reaches the grid as DateTime.MinValue and a missing type as its default value.
            var res = query.ToDataSourceResult(request, m => SpecificAuthModel.New(m.UtilizadorSaidaAutorizadaID, m.Data.GetValueOrDefault(), m.HoraInicio.GetValueOrDefault(), m.HoraFim.GetValueOrDefault(), m.Tipo.GetValueOrDefault(), m.Obs));
            return this.Json(res, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [MenuType(Enums.MainMenuTipos.Acessos)]
        public ActionResult AddSpecificAuth(SpecificAuthModel dados)
        {
            DateTime data = dados.Dia;
            DateTime horaInicio = dados.HoraInicio;
            DateTime horaFim = dados.HoraFim;
            // Obs is the only field checked for presence; the date and times are used as bound.
            if (string.IsNullOrEmpty(dados.Obs))
            {
                return this.Json(Result.Error(Strings.Tem_que_preencher_todos_os_campos), JsonRequestBehavior.AllowGet);
            }

            // Day and times are merged into full timestamps, so the checks below compare whole
            // moments rather than bare times of day.
            DateTime dataInicio = DateTimeUtils.MergeDateWithTime(dados.Dia, dados.HoraInicio);
            DateTime dataFim = DateTimeUtils.MergeDateWithTime(dados.Dia, dados.HoraFim);

            // The start is checked against the database's clock, not the web server's clock.
            if (dataInicio < App.DB2.Now)
            {
                return this.Json(Result.Error(Strings.Hora_de_inicio_ja_passou), JsonRequestBehavior.AllowGet);
            }

            // An end time equal to the start passes this check. A start of 10:00 with an end of
            // 09:30 on the same day is rejected.
            if (dataFim < dataInicio)
            {
                return this.Json(Result.Error(Strings.Hora_inicio_maior_que_hora_fim), JsonRequestBehavior.AllowGet);
            }

            var utilizadorId = this.UserID();

            using (TransactionScope t = App.DB2.GetTransationScope())
            {
                // A positive ID edits an existing record, but only one owned by the current user.
                // Otherwise a new record is created.
                var m = dados.UtilizadorSaidaAutorizadaID > 0
                    ? App.DB2.Query<DOUtilizadorSaidaAutorizada>().
                        Where("refUtilizador = @UserId and UtilizadorSaidaAutorizadaID = @Id")
                        .Parameters(new { UserId = utilizadorId, Id = dados.UtilizadorSaidaAutorizadaID })
                        .WithNoLock().FirstOrDefault()
                    : new DOUtilizadorSaidaAutorizada();

                // Returning here leaves the using block without Complete, so the TransactionScope
                // is disposed and no changes are committed.
                if (m == null)
                {
                    return this.Json(Result.Error(Strings.AutorizacaoNaoEncontrada + "."), JsonRequestBehavior.AllowGet);
                }

                m.Data = dados.Dia;
                m.HoraInicio = dados.HoraInicio;
                m.HoraFim = dados.HoraFim;
                m.DataInicio = dataInicio;
                m.DataFim = dataFim;
                m.Tipo = SaidaAutorizadaTipos.SaidaAntecedencia;
                m.Obs = dados.Obs;
                // Ownership is always reset to the session user, so an edit cannot move a record
                // to another user.
                m.refUtilizador = this.UserID();

                App.DB2.Save(m);
                // Complete must follow Save. Without it, disposing the scope rolls back the save.
                t.Complete();
            }

            return this.Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [MenuType(Enums.MainMenuTipos.Acessos)]
        public ActionResult ApagaSpecificAuth(long id, long userId = 0)
        {
            var utilizadorId = this.UserID();

            // The lookup matches on both the record ID and the session user, so an ID belonging to
            // someone else reads as not found.
            var registo = App.DB2.Query<DOUtilizadorSaidaAutorizada>().
                Where("refUtilizador = @UserId and UtilizadorSaidaAutorizadaID = @Id")
                .Parameters(new { UserId = utilizadorId, Id = id })
                .WithNoLock().FirstOrDefault();

            if (registo == null)
            {
                return this.Json(Result.Error(Strings.AutorizacaoNaoEncontrada + "."), JsonRequestBehavior.AllowGet);
            }

            // The record is soft-deleted through App.DB2.SoftDelete rather than by a hard delete.
            App.DB2.SoftDelete(registo);

            return this.Json(Result.NewOk(Strings.AutorizacaoApagada), JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        [MenuType(Enums.MainMenuTipos.Acessos)]
        public ActionResult GetSpecificAuth(long id)
        {
            var utilizadorId = this.UserID();

            // Rows are loaded with ToList before mapping, so the projection to SpecificAuthModel
            // runs in memory. It uses the same GetValueOrDefault defaults as the grid.
            var registo = App.DB2.Query<DOUtilizadorSaidaAutorizada>().
                Where("refUtilizador = @UserId and UtilizadorSaidaAutorizadaID = @Id")
                .Parameters(new { UserId = utilizadorId, Id = id })
                .WithNoLock().ToList()
                .Select(m => SpecificAuthModel.New(m.UtilizadorSaidaAutorizadaID, m.Data.GetValueOrDefault(), m.HoraInicio.GetValueOrDefault(), m.HoraFim.GetValueOrDefault(), m.Tipo.GetValueOrDefault(), m.Obs))
                .FirstOrDefault();

            // Both outcomes are wrapped as a Result with a SpecificAuthModel payload, so the
            // client receives one JSON shape either way.
            var r = registo != null ? Result.NewOk(registo) : Result.Error<SpecificAuthModel>(Strings.AutorizacaoNaoEncontrada);

            return this.Json(r, JsonRequestBehavior.AllowGet);
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // This hook runs before every action in the controller. Setting filterContext.Result
            // stops the requested action from running.
            var info = App.Operador as PortalUserInfo;
            // Both conditions must hold: the WebMenuAcessos parameter is on and the operator is a
            // client. In every other case the action proceeds.
            if (App.Parametros.Web.WebMenuAcessos && info.IsCliente())
            {
                // An authenticated client is redirected to Home/Index. A request without
                // authentication gets HTTP 401 instead.
                if (this.User.Identity.IsAuthenticated)
                {
                    filterContext.Result = new RedirectToRouteResult(new System.Web.Routing.RouteValueDictionary(new { controller = "Home", action = "Index" }));
                }
                else
                {
                    filterContext.Result = new HttpUnauthorizedResult();
                }
            }
        }
    }
}
