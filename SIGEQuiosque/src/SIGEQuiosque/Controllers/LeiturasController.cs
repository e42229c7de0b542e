/*
 * Every list action builds a query on App.DB2, loads it fully into a projection or view model, and
 * hands the list to ToDataSourceResult. That call applies the grid's filter, sort and paging in
 * memory, after all matching rows have come back. AcessoController and DocumentoController carry
 * Secure with the AppQuiosque key at class level. PedirDocumento carries its own Secure with a
 * JsonResult return type. The two picture controllers only require a signed-in user.
 * DocumentoController sends both of its document lists through one private helper that takes the
 * where text and its parameters.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Documentos;
using SIGE.Pages;

// The reads of the kiosk's screens (grids and lists of the user's accesses, documents, requests; the POS pages and their
// products and the meals to cancel are 010's Produtos and Refeicoes controllers'), and the pictures they show. Each needs the operator's key AppQuiosque.
namespace SIGEQuiosque.Controllers
{
    /// <summary>The user's accesses (entries and exits), newest first.</summary>
    [Authorize]
    [Export(typeof(IController))]
    [Secure("AppQuiosque", ReturnResultType = ActionResultType.DataSourceResult)]
    public class AcessoController : Controller
    {
        public ActionResult GetByUtilizador([DataSourceRequest] DataSourceRequest request, long userId)
        {
            // The location comes from the row's own refLocal, or else from its point's local, so
            // rows without refLocal still show a place. The time shown is Hora, falling back to
            // Data, and a null InOut becomes 0. OrderByDescending("2") sorts by that second
            // column, the time.
            var acessos = App.DB2.Query<DOUtilizadorAcesso>()
                .LeftJoin<DOAcessoPonto>("tblAcessoPonto.AcessoPontoID = tblUtilizadorAcesso.refPontoAcesso")
                .LeftJoin<DOAcessoLocal>("tblAcessoLocal.ID = coalesce(tblUtilizadorAcesso.refLocal, tblAcessoPonto.refAcessoLocal)")
                .Where("tblUtilizadorAcesso.refUtilizador = @Utilizador").Parameters(new { Utilizador = userId })
                .Columns("tblUtilizadorAcesso.UtilizadorAcessoID as ID", "coalesce(tblUtilizadorAcesso.Hora, tblUtilizadorAcesso.Data) as Data",
                         "tblAcessoPonto.Nome as PontoAcesso", "tblAcessoLocal.Nome as Local", "coalesce(tblUtilizadorAcesso.InOut, 0) as Tipo")
                .OrderByDescending("2").ToList<AcessoInfo>();
            // AllowGet is required because MVC refuses to return JSON to a GET request otherwise.
            return Json(acessos.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>The user's documents and their lines, the documents it may ask for, the workstation's documents.</summary>
    [Authorize]
    [Export(typeof(IController))]
    [Secure("AppQuiosque", ReturnResultType = ActionResultType.DataSourceResult)]
    public class DocumentoController : Controller
    {
        /// <summary>
        /// The where text goes into the SQL as given; callers pass fixed clauses and put values
        /// only in parameters. The register close is left-joined, so documents without one are kept
        /// unless the where tests tblFechoCaixa. The shown name falls back to Descricao when
        /// NomeDocumento is null, while TemplateName is always the raw Descricao.
        /// </summary>
        private ActionResult Documentos(DataSourceRequest request, string where, object parameters)
        {
            var documentos = App.DB2.Query<DODocumento>()
                .LeftJoin<DOFechoCaixa>("tblFechoCaixa.ID = tblDocumento.refFechoCaixa")
                .Where(where).Parameters(parameters)
                .Columns("tblDocumento.DocumentoID as ID", "tblDocumento.Data", "coalesce(tblDocumento.NomeDocumento, tblDocumento.Descricao) as Descricao",
                         "tblDocumento.Total", "tblDocumento.Descricao as TemplateName")
                .OrderByDescending("tblDocumento.Data").ToList<DocInfo>();
            // Posto is the same value for every row: this server's host name, not a database
            // column.
            documentos.ForEach(d => d.Posto = App.HostName);
            return Json(documentos.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetDocumentosByUtilizadorId([DataSourceRequest] DataSourceRequest request, long userId)
        {
            return Documentos(request, "tblDocumento.refUtilizador = @Utilizador", new { Utilizador = userId });
        }

        /// <summary>The documents paid into this workstation's register (the setting PlanoCaixa).</summary>
        public ActionResult GetDocumentosByPosto([DataSourceRequest] DataSourceRequest request)
        {
            var plano = App.Parametros.Contabilidade.PlanoCaixa;
            // Without a PlanoCaixa setting the plan ID is 0, so only closes whose refPlano is 0
            // match. Filtering on the left-joined table drops documents that have no close.
            return Documentos(request, "tblFechoCaixa.refPlano = @Plano", new { Plano = plano == null ? 0 : plano.ID });
        }

        public ActionResult GetDocumentoDetalhes([DataSourceRequest] DataSourceRequest request, long documentoId)
        {
            // Lines are ordered by ID and loaded before mapping. Both prices are the VAT-free
            // totals: TotalSemIva and Total2SemIva. A document with no lines gives an empty grid.
            var linhas = App.DB2.FindByReference<DODocumentoLinha>("refDocumento", documentoId).OrderBy("ID").ToList()
                .Select(l => new DocDetails { ID = l.ID, Quantidade = l.Quant, Descricao = l.Descricao, PrecoTotal = l.TotalSemIva, PrecoTotalSubsidiado = l.Total2SemIva });
            return Json(linhas.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>The documents the user has not asked for yet, with their price.</summary>
        public ActionResult GetPedirDocumentosByUtilizadorId([DataSourceRequest] DataSourceRequest request, long userId)
        {
            var utilizador = DOUtilizador.GetById(userId);
            // The user is loaded once and reused for every price. A requisition without refProduto
            // is priced 0.
            var documentos = DORequisicao.GetRequisicoesPorEstado(userId, RequisicaoUtilizadorEstado.Nenhum).ToList()
                .Select(r => new RequisicaoViewModel { ID = r.ID, Nome = r.Nome, Preco = r.refProduto.HasValue ? DOProdutoEscalao.PrecoPara(r.refProduto.Value, utilizador) : 0 });
            return Json(documentos.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [Secure("AppQuiosque", ReturnResultType = ActionResultType.JsonResult)]
        public ActionResult PedirDocumento(long userId, long reqid)
        {
            // Pedir's result is returned unchanged. The action only accepts POST, so it needs no
            // AllowGet.
            return Json(DORequisicaoUtilizador.Pedir(userId, reqid));
        }
    }

    /// <summary>A user's photo (tblImagem).</summary>
    [Authorize]
    [Export(typeof(IController))]
    public class ImagemController : Controller
    {
        public ActionResult View(long id = 0)
        {
            // An id of 0 or below skips the lookup. A missing image, or one with no bytes, falls
            // back to the bundled unknown-user SVG.
            var imagem = id > 0 ? App.DB2.FindByKey<DOImagem>(id) : null;
            if (imagem == null || imagem.Imagem == null) return File(Server.MapPath("~/Content/images/utilizador_foto_desconhecido_padding.svg"), "image/svg+xml");
            // Only a name ending in .png, in any case, gives image/png. Any other name, including
            // null, is sent as image/jpeg.
            return File(imagem.Imagem, "image/" + (imagem.Nome != null && imagem.Nome.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "png" : "jpeg"));
        }
    }

    /// <summary>An advertisement's picture (tblPublicidade) of the kiosk's standby.</summary>
    [Authorize]
    [Export(typeof(IController))]
    public class SlideShowController : Controller
    {
        public ActionResult View(long fileId)
        {
            var publicidade = App.DB2.FindByKey<DOPublicidade>(fileId);
            // Unlike ImagemController, a missing picture answers 404 instead of a placeholder. The
            // content type follows the same .png rule.
            if (publicidade == null || publicidade.Imagem == null) return HttpNotFound();
            return File(publicidade.Imagem, "image/" + (publicidade.Nome != null && publicidade.Nome.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "png" : "jpeg"));
        }
    }
}
