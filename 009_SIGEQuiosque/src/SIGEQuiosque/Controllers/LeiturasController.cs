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
using SIGE.Pages.ViewModels.POS;

// The reads of the kiosk's screens (grids and lists of the user's accesses, documents, requests, the POS pages and their
// products, the meals to cancel), and the pictures they show. Each needs the operator's key AppQuiosque.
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
            var acessos = App.DB2.Query<DOUtilizadorAcesso>()
                .LeftJoin<DOAcessoPonto>("tblAcessoPonto.AcessoPontoID = tblUtilizadorAcesso.refPontoAcesso")
                .LeftJoin<DOAcessoLocal>("tblAcessoLocal.ID = coalesce(tblUtilizadorAcesso.refLocal, tblAcessoPonto.refAcessoLocal)")
                .Where("tblUtilizadorAcesso.refUtilizador = @Utilizador").Parameters(new { Utilizador = userId })
                .Columns("tblUtilizadorAcesso.UtilizadorAcessoID as ID", "coalesce(tblUtilizadorAcesso.Hora, tblUtilizadorAcesso.Data) as Data",
                         "tblAcessoPonto.Nome as PontoAcesso", "tblAcessoLocal.Nome as Local", "coalesce(tblUtilizadorAcesso.InOut, 0) as Tipo")
                .OrderByDescending("2").ToList<AcessoInfo>();
            return Json(acessos.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>The user's documents and their lines, the documents it may ask for, the workstation's documents.</summary>
    [Authorize]
    [Export(typeof(IController))]
    [Secure("AppQuiosque", ReturnResultType = ActionResultType.DataSourceResult)]
    public class DocumentoController : Controller
    {
        private ActionResult Documentos(DataSourceRequest request, string where, object parameters)
        {
            var documentos = App.DB2.Query<DODocumento>()
                .LeftJoin<DOFechoCaixa>("tblFechoCaixa.ID = tblDocumento.refFechoCaixa")
                .Where(where).Parameters(parameters)
                .Columns("tblDocumento.DocumentoID as ID", "tblDocumento.Data", "coalesce(tblDocumento.NomeDocumento, tblDocumento.Descricao) as Descricao",
                         "tblDocumento.Total", "tblDocumento.Descricao as TemplateName")
                .OrderByDescending("tblDocumento.Data").ToList<DocInfo>();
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
            return Documentos(request, "tblFechoCaixa.refPlano = @Plano", new { Plano = plano == null ? 0 : plano.ID });
        }

        public ActionResult GetDocumentoDetalhes([DataSourceRequest] DataSourceRequest request, long documentoId)
        {
            var linhas = App.DB2.FindByReference<DODocumentoLinha>("refDocumento", documentoId).OrderBy("ID").ToList()
                .Select(l => new DocDetails { ID = l.ID, Quantidade = l.Quant, Descricao = l.Descricao, PrecoTotal = l.TotalSemIva, PrecoTotalSubsidiado = l.Total2SemIva });
            return Json(linhas.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>The documents the user has not asked for yet, with their price.</summary>
        public ActionResult GetPedirDocumentosByUtilizadorId([DataSourceRequest] DataSourceRequest request, long userId)
        {
            var utilizador = DOUtilizador.GetById(userId);
            var documentos = DORequisicao.GetRequisicoesPorEstado(userId, RequisicaoUtilizadorEstado.Nenhum).ToList()
                .Select(r => new RequisicaoViewModel { ID = r.ID, Nome = r.Nome, Preco = r.refProduto.HasValue ? ProdutosController.Preco(r.refProduto.Value, utilizador) : 0 });
            return Json(documentos.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [Secure("AppQuiosque", ReturnResultType = ActionResultType.JsonResult)]
        public ActionResult PedirDocumento(long userId, long reqid)
        {
            return Json(DORequisicaoUtilizador.Pedir(userId, reqid));
        }
    }

    /// <summary>The point of sale's pages and their products, priced for the user.</summary>
    [Authorize]
    [Export(typeof(IController))]
    [Secure("AppQuiosque", ReturnResultType = ActionResultType.DataSourceResult)]
    public class ProdutosController : Controller
    {
        /// <summary>The product's price for the user: its fee band's (tblProdutoEscalao), else the product's first price.</summary>
        internal static decimal Preco(long produtoID, DOUtilizador utilizador)
        {
            var matricula = utilizador == null ? null : utilizador.UtilizadorAnoLetivo;
            var escalao = matricula == null ? 0 : matricula.refEscalao.GetValueOrDefault();
            var precos = App.DB2.FindByReference<DOProdutoEscalao>("refProduto", produtoID).OrderBy("refEscalao").ToList();
            var preco = precos.FirstOrDefault(p => p.refEscalao == escalao) ?? precos.FirstOrDefault();
            return preco == null ? 0 : preco.Preco;
        }

        public ActionResult GetPaginasPOS([DataSourceRequest] DataSourceRequest request, int? tipoConta, bool incluirRefeicoes = false, bool isQuiosque = false)
        {
            var paginas = App.DB2.Query<DOPOSPagina>().OrderBy("Nome").ToList()
                .Select(p => new POSPaginaInfoViewModel { POSPaginaID = p.ID, Nome = p.Nome, Cor = string.IsNullOrEmpty(p.Cor) ? "0" : p.Cor, refImagem = p.refImagem, POSPaginaTipo = p.Tipo });
            return Json(paginas.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>The page's products (corPosPaginaProduto) as sale lines of one unit at the user's price.</summary>
        public ActionResult GetProdutosPagina([DataSourceRequest] DataSourceRequest request, long paginaId, long userId)
        {
            var utilizador = DOUtilizador.GetById(userId);
            var produtos = App.DB2.Query<DOProduto>()
                .InnerJoin<DOPOSPaginaProduto>("corPosPaginaProduto.refProduto = tblProduto.ProdutoID and corPosPaginaProduto.refPOSPagina = @Pagina")
                .Parameters(new { Pagina = paginaId }).Columns("tblProduto.*").OrderBy("corPosPaginaProduto.Ordem", "tblProduto.Descricao").ToList()
                .Select(p =>
                {
                    var preco = Preco(p.ID, utilizador);
                    return new ItemVendaIV { id = p.ID, name = p.Descricao, quantity = 1, pricePerUnit = preco, price = preco };
                });
            return Json(produtos.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>The user's booked meals it may still cancel (from today, not all eaten).</summary>
    [Authorize]
    [Export(typeof(IController))]
    [Secure("AppQuiosque", ReturnResultType = ActionResultType.DataSourceResult)]
    public class RefeicoesController : Controller
    {
        public ActionResult GetRefeicoesParaDesmarcar([DataSourceRequest] DataSourceRequest request, long utilizadorId)
        {
            var refeicoes = App.DB2.Query<DORefeicao>()
                .LeftJoin<DORefeitorio>("tblRefeitorio.ID = tblRefeicao.refRefeitorio")
                .LeftJoin<DOProdPeriodo>("tblProdPeriodo.ProdPeriodoID = tblRefeicao.refPeriodo")
                .Where("tblRefeicao.refUtilizador = @Utilizador and tblRefeicao.DataRefeicao >= current_date and tblRefeicao.RefeicoesMarcadas > tblRefeicao.RefeicoesConsumidas")
                .Parameters(new { Utilizador = utilizadorId })
                .Columns("tblRefeicao.ID as Id", "tblRefeicao.DataRefeicao as Data", "tblRefeitorio.Nome as Refeitorio", "tblProdPeriodo.Nome as Periodo",
                         "tblRefeicao.RefeicoesMarcadas", "tblRefeicao.RefeicoesConsumidas", "tblRefeicao.CustoRefeicao * tblRefeicao.RefeicoesMarcadas as PrecoTotal")
                .OrderBy("tblRefeicao.DataRefeicao").ToList<RefeicaoParaDesmarcar>();
            return Json(refeicoes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }

    /// <summary>A user's photo (tblImagem).</summary>
    [Authorize]
    [Export(typeof(IController))]
    public class ImagemController : Controller
    {
        public ActionResult View(long id = 0)
        {
            var imagem = id > 0 ? App.DB2.FindByKey<DOImagem>(id) : null;
            if (imagem == null || imagem.Imagem == null) return HttpNotFound();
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
            if (publicidade == null || publicidade.Imagem == null) return HttpNotFound();
            return File(publicidade.Imagem, "image/" + (publicidade.Nome != null && publicidade.Nome.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "png" : "jpeg"));
        }
    }
}
