/*
 * MVC controller for the online store. It serves the shop, checkout and history views, returns
 * JSON for product lists, balances and order history, and completes sales and orders. A sale
 * starts in FinalizarVendaMultiplasContas, which splits the basket by entity and then by account
 * type and calls FinalizarVenda once per group inside one transaction scope. FinalizarVenda
 * creates the sale document through DocOperations.Venda and then saves a DOVendaPortalEstado row
 * with the next order number. Orders use a separate path: DocOperations.Encomenda is called on the
 * user's TAO account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SIGE.Business.Data;
using QuabeLor.Core.Types;
using JalroDex.ViewModels;
using QuabeLor.Pages.Extensions;
using SIGE.Business.Apps;
using System.Data.SqlClient;
using NLog.Fluent;
using MioResources;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Business.Enums;
using System.Transactions;
using Kendo.Mvc.Extensions;

namespace JalroDex.Controllers
{
    /// <summary>
    /// Every action needs an authenticated user. Actions get the user ID from App.UtilizadorID,
    /// from ControllerExtension.UserID or from the principal's identity, depending on the action.
    /// </summary>
    [Authorize]
    public class StoreController : Controller
    {
        [HttpPost]
        public ActionResult FinalizarVendaMultiplasContas(long pontoID = 0, List<SIGE.Business.Data2.Projections.ItemVendaIV> items = null)
        {
            // Items with no entity ID get the current entity from App.GetEntidadeID, or 0 when
            // that has no value, so they end up in the group with key 0.
            foreach (SIGE.Business.Data2.Projections.ItemVendaIV i in items)
            {
                if (i.EntidadeID == 0)
                    i.EntidadeID = SIGE.Business.Apps.App.GetEntidadeID().GetValueOrDefault();
            }

            // Every group shares this scope. Complete is reached only after every FinalizarVenda
            // call succeeds; an early return disposes the scope without calling Complete.
            using (var scope = App.DB2.GetTransationScope())
            {
                // Groups come in the order their keys first appear. For example, entity 5 items
                // with account types A and B, plus entity 0 items of type A, make three
                // FinalizarVenda calls.
                foreach (var entidade in items.GroupBy(o => o.EntidadeID))
                {
                    long? refEntidade = null;
                    // Key 0 becomes a null refEntidade, so the sale carries no entity reference.
                    if (entidade.Key > 0)
                        refEntidade = entidade.Key;
                    var items1 = entidade.ToList();
                    foreach (var conta in items1.GroupBy(p => p.tipoConta))
                    {
                        // Each call passes isPortal as true, so every group becomes a separate
                        // portal sale document with its own order number.
                        var res = FinalizarVenda(App.UtilizadorID, conta.Key, conta.ToList(), pontoID, refEntidade, true);
                        if (!res.Ok)
                        {
                            // The first failing result is sent back, and the remaining groups are
                            // not processed.
                            return Json(res, JsonRequestBehavior.AllowGet);
                        }
                    }
                }
                scope.Complete();
            }
            // On success the client gets an OK result with an empty string as its value.
            return Json(Result.NewOk(""), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult FinalizarEncomenda(long pontoID = 0, List<SIGE.Business.Data2.Projections.ItemVendaIV> items = null)
        {
            Log.Info("Finalizar Venda");


            DOUtilizador ut = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID);

            if (ut == null)
                return Json(Result<long>.Error(Strings.UtilizadorDesconhecido), JsonRequestBehavior.AllowGet);

            // Creates the user's TAO account if it is missing. The account returned is then cast
            // to IEntidadeDeFacturacao and used as the billing party.
            var rescon = ut.CriarContaSeNaoExistir(UtilizadorContaTipos.TAO);
            if (!rescon.Ok)
                return Json(Result<long>.Error(rescon.Message), JsonRequestBehavior.AllowGet);
            var cc = rescon.Value;

            var entID = App.GetEntidadeID().GetValueOrDefault();
            // Only the product ID and the quantity go into the order. The quantity is cast to int.
            var itemsFinal = items.Select(p => new SIGE.Business.Data2.Projections.ItemEncomendaIV
            {
                ProdutoID = p.id,
                Quantity = (int)p.quantity
            }).ToList();

            // The order is tagged "Online". The pontoID argument plays no part in this path.
            var res2 = DocOperations.Encomenda((IEntidadeDeFacturacao)cc, itemsFinal, "Online");
            if (!res2.Ok)
                return Json(Result<long>.Error(res2.Message), JsonRequestBehavior.AllowGet);

            return Json(Result.NewOk(res2.Value.DocumentoID), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Creates one sale for one account type of the given user. It returns the new DocumentoID,
        /// or an error when the user or the matching account does not exist or the document fails.
        /// </summary>
        private Result<long> FinalizarVenda(long userId, UtilizadorContaTipos tipoConta, List<SIGE.Business.Data2.Projections.ItemVendaIV> items = null, long pontoEntrega = 0, long? refEntidade = null, bool isPortal = false)
        {
            Log.Info("Finalizar Venda");


            DOUtilizador ut = App.DB2.FindByKey<DOUtilizador>(userId);
            if (ut != null)
            {
                // Takes the user's first account whose type matches tipoConta.
                var account = ut.UtilizadorContaUtilizadors.FirstOrDefault(x => x.Tipo.Value == tipoConta);
                if (account == null)
                    return Result<long>.Error(string.Format(Strings.OUtilizadorNaoTemConta__, tipoConta.Translate()));

                var entidade = account;
                var resultDocument = DocOperations.Venda(entidade, items, refEntidade: refEntidade, isPortal: isPortal);
                if (resultDocument.Ok)
                {
                    long num_pedido = 0;
                    // The order number is taken from the newest state row by ID, plus one. If the
                    // last row has NumeroPedido 41, the new one is 42. With no rows, or a null
                    // number, it is 1.
                    var resj = App.DB2.Query<DOVendaPortalEstado>().OrderByDescending("ID").FirstOrDefault();
                    if (resj != null)
                    {
                        long num_pedido_j = resj.NumeroPedido.GetValueOrDefault();
                        num_pedido = num_pedido_j;
                    }
                    // The tracking row starts in the Criado state and links the document's ID, the
                    // user and the pickup point.
                    var v = App.DB2.Save(new DOVendaPortalEstado
                    {
                        Estado = EstadoVendaPortal.Criado,
                        refDocumento = resultDocument.Value.ID,
                        refUtilizador = userId,
                        DataCompra = App.DB2.Now,
                        refPontoEntrega = pontoEntrega,
                        NumeroPedido = (num_pedido + 1)
                    });

                    // The result carries DocumentoID, while the tracking row stores the document's
                    // ID property.
                    return Result.NewOk(resultDocument.Value.DocumentoID);
                }
                else
                    return Result<long>.Error(resultDocument.Message);
            }

            return Result<long>.Error(Strings.UtilizadorDesconhecido);
        }

        public ActionResult Index()
        {
            return View("Index");
        }

        public ActionResult Postos()
        {
            // Only pickup points flagged DisponivelPortal = 1 are listed.
            List<PostoLoja> listaPontosDisp = GetPontosDisponiveis();

            return View("Postos", listaPontosDisp);
        }

        public ActionResult GetHistorico([Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request)
        {
            long userID = ControllerExtension.UserID(this);

            // Joins each state row to its user, pickup point and document to get names and the
            // total. The rows are filtered to the current user and to deleted = 0.
            // ToDataSourceResult then applies the grid's paging, sorting and filtering.
            var res = App.DB2
                .Query<DOVendaPortalEstado>()
                .InnerJoin<DOUtilizador>("tblVendaPortalEstado.refUtilizador=tblUtilizador.UtilizadorID", joinType: true)
                .InnerJoin<DOPontoEntrega>("refPontoEntrega=tblPontoEntrega.ID", joinType: true)
                .InnerJoin<DODocumento>("tblVendaPortalEstado.refDocumento = tblDocumento.DocumentoID", joinType: true)
                .Columns("tblVendaPortalEstado.ID,tblVendaPortalEstado.refUtilizador,tblVendaPortalEstado.refDocumento,tblVendaPortalEstado.Estado,DataCompra,DataEstado,NumeroPedido",
                    "tblUtilizador.Nome as Utilizador, tblPontoEntrega.Descricao as PontoEntrega, tblDocumento.Total")
                .Where("tblVendaPortalEstado.refUtilizador = @userID AND tblVendaPortalEstado.deleted = 0")
                .Parameters(new { userID })
                .Convert<HistoricoLoja>();

            return Json(res.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Historico()
        {
            return View("Historico");
        }

        public ActionResult Posto(long posto)
        {
            // Shows the pages linked to this pickup point that are marked visible in the portal.
            List<PaginaLoja> listaPagPosto = GetPaginasPosto(posto);

            return View("Paginas", listaPagPosto);
        }

        public ActionResult _Loja(long listID = 0, long pontoID = 0)
        {
            // The list and point IDs go to the view through ViewBag. An AJAX request gets a
            // partial view and other requests get the full view.
            ViewBag.ListID = listID;
            ViewBag.PontoID = pontoID;
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Store/_Loja.cshtml");
            return View("~/Views/Store/_Loja.cshtml");
        }

        public ActionResult _CheckOutOrder()
        {
            // The order checkout always starts with no pickup point.
            ViewBag.PontoID = 0;
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Store/_CheckOutOrder.cshtml");
            return View("~/Views/Store/_CheckOutOrder.cshtml");
        }

        public ActionResult _CheckOutStep1()
        {
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Store/_CheckOutStep1.cshtml");
            return View("~/Views/Store/_CheckOutStep1.cshtml");
        }

        public ActionResult _CheckOutStep2(long pontoID)
        {
            ViewBag.PontoID = pontoID;
            // A pickup point ID that does not exist leaves the point's description empty.
            ViewBag.Ponto = App.DB2.FindByKey<DOPontoEntrega>(pontoID)?.Descricao;
            // Uses the first terms-and-conditions record for the current school. The view model is
            // null when there is none.
            var _tco = App.DB2.FindByReference<DOTermosCondicoes>("refEscola", DOEscola.Get().EscolaID).FirstOrDefault();
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Store/_CheckOutStep2.cshtml", _tco);

            return View("~/Views/Store/_CheckOutStep2.cshtml", _tco);
        }

        private List<PostoLoja> GetPontosDisponiveis()
        {
            // Returns only ID and Descricao for each available pickup point.
            return App.DB2.Query<DOPontoEntrega>().Columns("ID, Descricao").Where("tblPontoEntrega.DisponivelPortal = 1").Convert<PostoLoja>().ToList();
        }

        private List<PaginaLoja> GetPaginasPosto(long pontoID)
        {
            // Pages are matched to the point through corPOSPaginaPontoEntrega. Each result carries
            // the requested pontoID, not the value read from the row.
            return App.DB2
            .Query<DOPOSPagina>()
            .Columns("POSPaginaID, Nome, refPontoEntrega")
            .InnerJoin<DOPOSPaginaPontoEntrega>("corPOSPaginaPontoEntrega.refPOSPagina = corPosPagina.POSPaginaID")
            .Where("refPontoEntrega = @pontoID and VisivelSigePortal = 1")
            .Parameters(new { pontoID = pontoID })
            .ToList()
            .Select(p => new PaginaLoja { Nome = p.Nome, POSPaginaID = p.POSPaginaID, refPontoEntrega = pontoID })
            .ToList();
        }

        /// <summary>
        /// Builds the product grid for one shop page. Prices are always worked out for the
        /// Consumidor account type and the current user.
        /// </summary>
        public ActionResult GetProdutosDisponiveis([Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request, long listID = 0, long pontoID = 0)
        {
            DOPOSPagina pagina = App.DB2.FindByKey<DOPOSPagina>(listID);
            DOPontoEntrega pontoEntrega = App.DB2.FindByKey<DOPontoEntrega>(pontoID);
            var userID = (((User as SIGE.Business.Apps.SigeWebPrincipal).Identity as SIGE.Business.Apps.SigeWebIdentity).UserInfo as DOUserInfo).UserId;
            var tipoConta = UtilizadorContaTipos.Consumidor;

            var ut = App.DB2.FindByKey<DOUtilizador>(userID);

            // Preco1 and Preco2 map to the base and subsidy prices, with 0 when missing. A missing
            // state counts as Activo, and the account types a product allows are translated for
            // display.
            var result = DOPOSPagina.GetInfoProdutos(listID)
                .ToList()
                .Select(produto => POSProdutoInfoViewModel.GetProdutoInfoViewModel(produto, tipoConta, ut))
                .Select(p => new PapelariaViewModel
                {
                    Codigo = p.Codigo,
                    Descricao = p.Descricao,
                    DescricaoCompleta = p.DescricaoCompleta,
                    PrecoBase = p.Preco1.GetValueOrDefault(),
                    PrecoSubsidio = p.Preco2.GetValueOrDefault(),
                    ProdutoID = p.ProdutoID,
                    refImagem = p.refImagem.GetValueOrDefault(),
                    Estado = p.EstadoTipo.GetValueOrDefault(ProdutoEstadoTipos.Activo),
                    DisponivelParaOsTiposDeConta = p.DisponivelParaOsTiposDeConta.Select(produto => produto.Translate()).ToList(),
                    PontoEntrega = new PostoLoja
                    {
                        Descricao = pontoEntrega?.Descricao,
                        ID = pontoEntrega?.ID ?? pontoID
                    },
                    EntidadeID=pagina?.refEntidade
                })
                .ToList();

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Saldos()
        {
            // Returns the balances for the user taken from the request's identity.
            var userID = (((User as SIGE.Business.Apps.SigeWebPrincipal).Identity as SIGE.Business.Apps.SigeWebIdentity).UserInfo as DOUserInfo).UserId;
            return Json(JalroDex.ViewModels.Saldos.GetFromUtilizadorID(userID), JsonRequestBehavior.AllowGet);
        }
    }
}
