/*
 * Lets the logged-in user browse, book, buy and inspect pre-booked meals across every entity in
 * App.ConnectionList. Week views compute Monday and Sunday bounds from a target date with
 * DateTimeUtils, load the week's agendas through ListaParaMarcacao and format display dates with
 * FillInCalendario. Confirmation partials attach a cancellation-deadline note taken from each
 * meal's rule, and the finalize actions pass the posted items to RefeicoesHelper.Marcar or
 * Refeicoes.Comprar. Per-entity reads are wrapped in using App.ChangeEntidade(...), so lookups by
 * agenda, rule or refeitorio key happen inside the matching entity scope. Several actions refuse
 * with 401 while the SIGA integration flag is on.
 */
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica.Refeicoes;
using QuabeLor.Core.Utils;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Pages.ViewModels;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Autenticacao;
using SIGE.Business.Logica.Inovar;
using SIGE.Business.ViewModels;
using JalroDex.Filters;
using SIGEBusiness.Enums;
using SIGE.Business.Logica.PlataformaPagamentos;
using NLog.Fluent;

namespace JalroDex.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user, which the many this.UserID() calls depend on.
    /// </summary>
    [Authorize]
    public class ScheduledMealsController : Controller
    {
        [MenuType(Enums.MainMenuTipos.RefeicoesPreMarcadas)]
        public ActionResult Index(DateTime? targetDate, long? index)
        {
            if (App.Parametros.Integracao.IntegracaoSIGAActiva)
                return new HttpUnauthorizedResult();

            this.ViewBag.TargetDate = targetDate;
            this.ViewBag.Index = index;
            return View();
        }

        [HttpPost]
        public ActionResult ConfirmarMarcacoes(List<RefeicoesInfo> meals = null) {
            meals = meals ?? new List<RefeicoesInfo>();
            foreach (var entidade in App.ConnectionList)
            {
                var filteredMeals = meals.Where(i => i.EntidadeID == entidade.ID).ToList();
                // Entities with no posted meals are skipped, so no entity switch is made for them.
                if (filteredMeals.Count <= 0) continue;

                Log.Debug("A confirmar marcações para a entidade " + entidade.Nome);
                // refAgenda and refRefeicaoRegra are keys within one entity, so both lookups must
                // run inside that entity's scope.
                using (App.ChangeEntidade(entidade))
                {
                    foreach (var meal in filteredMeals)
                    {
                        var refeicaoAgenda = App.DB2.FindByKey<DORefeicaoAgenda>(meal.refAgenda);
                        var refeicaoRegra = App.DB2.FindByKey<DORefeicaoRegra>(refeicaoAgenda.refRefeicaoRegra);

                        // Only the time part of CancelarHora and the date part of meal.data
                        // shifted back by CancelarDias are used; a Wednesday meal with
                        // CancelarDias 2 and CancelarHora 14:30 gives "14:30" on the Monday
                        // before.
                        var horaMaxCancelar = refeicaoRegra.CancelarHora.Value.ToString("HH:mm");
                        var dateMaxCancelar = meal.data.AddDays(-refeicaoRegra.CancelarDias.Value).ToString("dd/MM/yyyy");

                        // The note is written onto the posted objects themselves, which are then
                        // the partial's model.
                        meal.NotaDesmarcarRefeicao = "Pode cancelar esta refeição até as " + horaMaxCancelar + " do dia " + dateMaxCancelar;
                    }
                }
            }
            return PartialView("_ConfirmarMarcacoes", meals);
        }


        [HttpPost]
        public ActionResult ConfirmarCompra(List<RefeicoesInfo> meals = null)
        {
            // No lookups here: the posted list, or an empty one for null, is echoed back for the
            // user to confirm.
            meals = meals ?? new List<RefeicoesInfo>();
            return PartialView("_ConfirmarCompra", meals);
        }

        public ActionResult GetListaRefeicoesDisponiveis([DataSourceRequest] DataSourceRequest request, DateTime targetDate, long periodoId)
        {
            if (App.Parametros.Integracao.IntegracaoSIGAActiva)
                return new HttpUnauthorizedResult();

            var utilizador = App.DB2.FindByKey<DOUtilizador>(this.UserID());

            var periodo = periodoId <= 0 ? null : App.DB2.FindByKey<DOProdPeriodo>(periodoId);
            // DateTimeUtils gets Monday as the low weekday and Sunday as the high weekday, with
            // targetDate as the reference; these become the week bounds for the query.
            var startOfWeek = DateTimeUtils.FindLowestWeekday(DayOfWeek.Monday, targetDate);
            var endOfWeek = DateTimeUtils.FindHighestWeekday(DayOfWeek.Sunday, targetDate);
            var listaMarcacao = new ListaParaMarcacao();
            var refeicaolista = listaMarcacao.GetByUtilizadorDatas(utilizador, startOfWeek, endOfWeek, periodo, 0);

            refeicaolista = FillInCalendario(refeicaolista);

            // ToDataSourceResult applies the grid request's paging, sorting and filtering to the
            // in-memory list; AllowGet lets the grid read it with GET.
            return Json(refeicaolista.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Changes the list in place, setting each entry's display date as day-month-year with
        /// dashes, and returns the same instance for chaining; an empty list comes back unchanged.
        /// </summary>
        private List<AgendasETotais> FillInCalendario(List<AgendasETotais> refCollection)
        {

            foreach (var r in refCollection)
            {
                r.DataParaExibir = r.Data.ToString("dd-MM-yyyy");
            }

            return refCollection;
        }

        [MenuType(Enums.MainMenuTipos.RefeicoesPreMarcadas)]
        public ActionResult _RefeicoesVistaSemanal(DateTime targetDate, [ParameterValidation(FilterTypes.String)] long? refeitorioID, long? entidadeID)
        {
            if (App.Parametros.Integracao.IntegracaoSIGAActiva)
                return new HttpUnauthorizedResult();

            var utilizador = App.DB2.FindByKey<DOUtilizador>(this.UserID());
            var startOfWeek = DateTimeUtils.FindLowestWeekday(DayOfWeek.Monday, targetDate);
            var endOfWeek = DateTimeUtils.FindHighestWeekday(DayOfWeek.Sunday, targetDate);
            var listaMarcacao = new ListaParaMarcacao();
            var refeicaolista = new List<AgendasETotais>();

            if (entidadeID.HasValue)
            {
                using (App.ChangeEntidade(App.ConnectionList.Find(c => c.ID == entidadeID)))
                {
                    refeicaolista = listaMarcacao.GetByUtilizadorDatas(utilizador, startOfWeek, endOfWeek, null,
                    refeitorioID);
                }
            }
            else
            {
                refeicaolista = listaMarcacao.GetByUtilizadorDatas(utilizador, startOfWeek, endOfWeek, null,
                    refeitorioID);
            }

            refeicaolista = FillInCalendario(refeicaolista);

            return PartialView("_RefeicoesVistaSemana", refeicaolista);
        }

        [HttpPost]
        public ActionResult FinalizarVendaRefeicoes(List<RefeicoesInfo> items = null, bool? usaNif = null)
        {
            PortalUserInfo operador = App.Operador as PortalUserInfo;

            if (App.Parametros.Integracao.IntegracaoSIGAActiva)
                return new HttpUnauthorizedResult();

            if (items != null)
            {
                // Each item's TipoRequerente is set from the operator's account type; account
                // types other than the two listed clear it to null.
                switch (operador.AccountType)
                {
                    case AuthenticationTypes.Aluno:
                        items.ForEach(a => a.TipoRequerente = (int)RequerenteTipos.Colaborador);
                        break;
                    case AuthenticationTypes.ResponsavelEducativo:
                        items.ForEach(a => a.TipoRequerente = (int)RequerenteTipos.Encarregados);
                        break;
                    default:
                        items.ForEach(a => a.TipoRequerente = null);
                        break;
                }
            }

            // tipoRequerente is null at call level, so the requester type travels only on the
            // items; email notification is off, blocked meals are not released, and usaNif is
            // passed as pedirNif. Marcar's result is returned as JSON as is.
            return Json(RefeicoesHelper.Marcar(this.UserID(), items, tipoRequerente: null, notificationByEmail: false, notificationSync: null, pedirNif: usaNif, releaseBlockedMeals: false), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public async Task<ActionResult> FinalizarCompraRefeicoes(List<RefeicoesInfo> items, int modoPagamento, string telemovel)
        {
            // Only items flagged isMarcar are sent to Comprar.
            var filteredItems = items.Where(x => x.isMarcar).ToList();
            var result = await Refeicoes.Comprar(this.UserID(), filteredItems, modoPagamento, telemovel);

            // A failed purchase returns Result.Error with Comprar's message; success returns an OK
            // result with an empty message.
            if (!result.Ok)
                return Json(Result.Error(result.Message));
                        
            return Json(Result.NewOk(""));
        }

        public ActionResult GetAlergenicos(long refRefeicaoAgenda, long entidadeID)
        {
            if (App.Parametros.Gerais.TipoDeRefeicoes == TipoRefeicoes.Menus)
                return GetAlergenicosMenu(refRefeicaoAgenda, entidadeID);

            var entidade = App.ConnectionList.Find(c => c.ID == entidadeID) ?? App.DB2.Query<DOEntidade>().FirstOrDefault();

            using (App.ChangeEntidade(entidade))
            {
                var refeicao = App.DB2.FindByKey<DORefeicaoAgenda>(refRefeicaoAgenda);
                var alergenicos = new AlergenicosEmenta();

                // Each course reference (Prato1, Prato2, Sopa, Sobremesa, Outros) is loaded only
                // when set and found; otherwise that course's allergens and name stay unset on the
                // model.
                if (refeicao.refEmentaPrato1.HasValue)
                {
                    var ementaPrato1 = App.DB2.FindByKey<DORefeicaoEmenta>(refeicao.refEmentaPrato1);
                    if (ementaPrato1 != null)
                    {
                        alergenicos.Prato1 = ementaPrato1.GetAlergenicos();
                        alergenicos.NomePrato1 = ementaPrato1.Titulo;
                    }
                }

                if (refeicao.refEmentaPrato2.HasValue)
                {
                    var ementaPrato2 = App.DB2.FindByKey<DORefeicaoEmenta>(refeicao.refEmentaPrato2);
                    if (ementaPrato2 != null)
                    {
                        alergenicos.Prato2 = ementaPrato2.GetAlergenicos();
                        alergenicos.NomePrato2 = ementaPrato2.Titulo;
                    }
                }

                if (refeicao.refEmentaSopa.HasValue)
                {
                    var ementaSopa = App.DB2.FindByKey<DORefeicaoEmenta>(refeicao.refEmentaSopa);
                    if (ementaSopa != null)
                    {
                        alergenicos.Sopa = ementaSopa.GetAlergenicos();
                        alergenicos.NomeSopa = ementaSopa.Titulo;
                    }
                }

                if (refeicao.refEmentaSobremesa.HasValue)
                {
                    var ementaSobremesa = App.DB2.FindByKey<DORefeicaoEmenta>(refeicao.refEmentaSobremesa);
                    if (ementaSobremesa != null)
                    {
                        alergenicos.Sobremesa = ementaSobremesa.GetAlergenicos();
                        alergenicos.NomeSobremesa = ementaSobremesa.Titulo;
                    }
                }

                if (refeicao.refEmentaOutros.HasValue)
                {
                    var ementaOutros = App.DB2.FindByKey<DORefeicaoEmenta>(refeicao.refEmentaOutros);
                    if (ementaOutros != null)
                    {
                        alergenicos.Outros = ementaOutros.GetAlergenicos();
                        alergenicos.NomeOutros = ementaOutros.Titulo;
                    }
                }

                var refRefeicaoRegra = refeicao.refRefeicaoRegra;
                var refeicaoRegra = App.DB2.FindByKey<DORefeicaoRegra>(refRefeicaoRegra);
                var horaMaxCancelar = refeicaoRegra.CancelarHora.Value.ToString("HH:mm");
                // Same deadline rule as ConfirmarMarcacoes, but counted back from the agenda's
                // Inicio rather than from a posted date.
                var dateMaxCancelar = refeicao.Inicio.Value.AddDays(-refeicaoRegra.CancelarDias.Value).ToString("dd/MM/yyyy");

                alergenicos.NotaDesmarcarRefeicao = "Pode cancelar esta refeição até as " + horaMaxCancelar + " do dia " + dateMaxCancelar;
                return PartialView("_DetalhesRefeicao", alergenicos);
            }
        }

        public ActionResult GetAlergenicosMenu(long refRefeicaoAgenda, long entidadeID)
        {
            var entidade = App.ConnectionList.Find(c => c.ID == entidadeID) ?? App.DB2.Query<DOEntidade>().FirstOrDefault();
            var alergenicos = new List<AlergenicosMenuAgenda>();
            using (App.ChangeEntidade(entidade))
            {
                //Obter componentes
                var conteudo = App.DB2.Query<DOMenuAgendaComponente>()
                          .InnerJoin<DOMenuAgenda>("tblMenuAgenda.ID = tblMenuAgendaComponente.refMenuAgenda")
                          .InnerJoin<DOMenu>("tblMenuAgenda.refMenu = tblMenu.ID")
                          .Where("tblMenuAgenda.refRefeicaoAgenda=@refRefeicaoAgenda")
                          .Parameters(new { refRefeicaoAgenda = refRefeicaoAgenda })
                          .ToList();


                foreach(var c in conteudo)
                {
                    // A product without an allergen row gets an empty list, so the view never
                    // receives null for Outros.
                    var alergenicosProduto = App.DB2.Query<DOProdutoAlergenicos>()
                                            .Where("refProduto = @refProduto")
                                            .Parameters(new { refProduto = c.refProduto })
                                            .FirstOrDefault();

                    AlergenicosMenuAgenda item = new AlergenicosMenuAgenda
                    {
                        Nome = c.NomeProduto,
                        TipoString = c.NomeComponente,
                        Tipo = c.Tipo,
                        Outros = alergenicosProduto != null ? alergenicosProduto.GetAlergenicos() : new List<Alergenico>()
                    };

                    alergenicos.Add(item);
                }

                // The model is fully built inside the entity scope before the partial is returned.
                var orderedList = OrderAlergenicosMenuAgendas(alergenicos);

                
                
                return PartialView("_DetalhesMenu", orderedList);
            }
        }

        public List<AlergenicosMenuAgenda> OrderAlergenicosMenuAgendas(List<AlergenicosMenuAgenda> list)
        {
            var order = new MenuComponenteTipos[]{
                MenuComponenteTipos.Prato1,
                MenuComponenteTipos.Sopa,
                MenuComponenteTipos.Prato2,
                MenuComponenteTipos.Sobremesa,
                MenuComponenteTipos.Outros
            };

            List<AlergenicosMenuAgenda> orderedList = new List<AlergenicosMenuAgenda>();

            foreach(MenuComponenteTipos tipo in order)
            {
                List<AlergenicosMenuAgenda> aux = list.Where(a => a.Tipo == tipo).ToList();
                orderedList.AddRange(aux);
                
            }

            return orderedList;
        }


        public JsonResult GetModosDePagamento()
        {
            var listaModoPagamento = new List<NamedItem<int, string>>();

            listaModoPagamento.Add(new NamedItem<int, string>
            {
                ID = 1,
                Name = "MBWay"
            });

            return Json(listaModoPagamento, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetRefeitorios(DateTime targetDate)
        {
            var utilizador = App.DB2.FindByKey<DOUtilizador>(this.UserID());
            var startOfWeek = DateTimeUtils.FindLowestWeekday(DayOfWeek.Monday, targetDate);
            var endOfWeek = DateTimeUtils.FindHighestWeekday(DayOfWeek.Sunday, targetDate);
            var refeitorios = new List<IvRefeitorio>();

            foreach (var connection in App.ConnectionList)
            {
                var refeitoriosPorEntidade = new List<IvRefeitorio>();

                using (App.ChangeEntidade(connection))
                {
                    // The main refeitorio is looked up by utilizador.refRefeitorio inside each
                    // entity's scope.
                    var startingRefeitorio = App.DB2.FindByKey<DORefeitorio>(utilizador.refRefeitorio);

                    var mainRefeitorio = new IvRefeitorio
                    {
                        ID = startingRefeitorio.ID,
                        Nome = startingRefeitorio.Nome,
                        refEstabelecimento = startingRefeitorio.refEstabelecimento,
                        EntidadeID = connection.ID
                    };

                    refeitoriosPorEntidade.Add(mainRefeitorio);

                    var listaRefeitorios = App.DB2.Query<DORefeitorio>()
                            .InnerJoin<DOUtilizadorRefeitorio>("tblRefeitorio.ID = tblUtilizadorRefeitorio.refRefeitorio")
                            .Where("refUtilizador=@uid AND tblRefeitorio.ID != @mainID")
                            .Parameters(new { uid = utilizador.ID, mainID = startingRefeitorio.ID })
                            .Distinct()
                            .OrderBy("Nome")
                            .ToList()
                            .Select(r => new IvRefeitorio
                            {
                                ID = r.ID,
                                Nome = r.Nome,
                                refEstabelecimento = r.refEstabelecimento,
                                EntidadeID = connection.ID
                            })
                            .Distinct();

                    refeitoriosPorEntidade.AddRange(listaRefeitorios);

                    foreach (var r in refeitoriosPorEntidade)
                    {
                        var listaMarcacao = new ListaParaMarcacao();
                        // A full week load runs for every candidate refeitorio, so the cost grows
                        // with connections times refeitorios.
                        var refeicaolista = listaMarcacao.GetByUtilizadorDatas(utilizador, startOfWeek, endOfWeek, null,
                                                        r.ID);

                        // A refeitorio is kept only when at least one day of the week has non-null
                        // Agendas.
                        if (refeicaolista.Any(dia => dia.Agendas != null))
                        {
                            // Duplicates are detected by ID alone, so when two entities share a
                            // refeitorio ID the one from the earlier connection is kept.
                            if (!refeitorios.Exists(o => o.ID == r.ID))
                                refeitorios.Add(r);
                        }
                    }

                }
            }



            return Json(refeitorios, JsonRequestBehavior.AllowGet);
        }

        public ActionResult ViewMarcarRefeicoes(long periodoID, [ParameterValidation(FilterTypes.String)] long refeitorioID, DateTime targetDate, string elementId, string agendaId)
        {
            var refeicoes = App.DB2.Query<DORefeicaoAgenda>()
                .InnerJoin<DOProduto>("tblRefeicaoAgenda.refProduto = tblProduto.ProdutoID")
                .LeftJoin<DORefeicaoAgendaRefeitorio>("tblRefeicaoAgendaRefeitorio.refRefeicaoAgenda =tblRefeicaoAgenda.ID")
                .Where("(tblRefeicaoAgenda.refRefeitorio = @refeitorioID OR tblRefeicaoAgendaRefeitorio.refRefeitorio= @refeitorioID) AND refPeriodo = @periodoID AND Inicio <= @targetDate AND Fim >= @targetDate")
                .Parameters(new { refeitorioID = refeitorioID, periodoID = periodoID, targetDate = targetDate })
                .Columns("tblProduto.Descricao, tblRefeicaoAgenda.ID, tblRefeicaoAgenda.refProduto")
                .ToList<lvAgendaMarcacao>()
                .Select(p => new lvAgendaMarcacao { ID = p.ID, refProduto = p.refProduto, Descricao = p.Descricao });

            this.ViewBag.ElementId = elementId;
            this.ViewBag.AgendaID = agendaId;
            return PartialView("_MudarRefeicao", refeicoes);
        }

        public JsonResult Modificar(DateTime data, long periodoID, string periodoNome, [ParameterValidation(FilterTypes.String)] long refeitorioID, long produtoID, int quantidade, long produtoNovoID, string produtoNovoNome)
        {
            var result = RefeicoesHelper.AlterarMarcacao(data, periodoID, periodoNome, refeitorioID, produtoID, quantidade, produtoNovoID, produtoNovoNome, this.UserID(), App.Parametros.Contabilidade.UsaAnulacaoEmContaUtilizador);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

    }
}
