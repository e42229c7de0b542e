/*
 * Payment and invoicing endpoints. One asks the payment gateway for a Multibanco reference for a
 * pre-registration. Another invoices a given amount to a customer who is found, or else created,
 * by tax number, and a third returns a generated document as a file download. Each action turns
 * the Api* request into calls on the business layer (GatewayPagamento, DOTerceiro, DocOperations,
 * DocumentoPDF) and maps the outcome back into a Result or an HTTP response.
 */
using ElteTec.Models;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using MioResources;
using NLog;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica;
using SIGE.Business.Logica.Documentos;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Business.Types;
using SIGE.Reports;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace ElteTec.Controllers
{
    [GalmelioSecurity]
    public class PagamentoController : ApiController
    {
        [HttpPost]
        public async Task<Result<ApiPagamentoResposta>> PreInscricaoPedidoMB(ApiPreInscricaoPedido dados)
        {
            // The request and the gateway's reply are both logged as JSON at debug level.
            Log.Debug("PreInscricaoPedidoMB: " + Newtonsoft.Json.JsonConvert.SerializeObject(dados));
            SIGE.Business.Logica.PlataformaPagamentos.GatewayPagamento pagamento =
                new SIGE.Business.Logica.PlataformaPagamentos.GatewayPagamento();
            // The first argument is always 0, and the pre-registration Id is passed as text.
            var pedidoPagamento = await pagamento.PagamentosMultibanco(0, dados.Valor, GatewayTipoDocumento.PreInscricao, PedidoPagamentoOrigem.PreInscricao, dados.Id.ToString());
            Log.Debug("PreInscricaoPedidoMB - result: " + Newtonsoft.Json.JsonConvert.SerializeObject(pedidoPagamento));
            if (!pedidoPagamento.Ok)
                return Result.Error<ApiPagamentoResposta>(pedidoPagamento.Message);
            return Result.NewOk(new ApiPagamentoResposta()
            {
                Entidade = pedidoPagamento.Value.Entidade,
                Referencia = pedidoPagamento.Value.Referencia,
                Valor = pedidoPagamento.Value.Valor
            });
        }
        /// <summary>
        /// Instance logger, used only by PreInscricaoPedidoMB.
        /// </summary>
        readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        [HttpPost]
        public Result<ApiFaturarResposta> CandidaturasFaturar(ApiFaturarDados dados)
        {
            // The customer is matched by NIF; if none exists one is created from the request's
            // name and address, and a failed creation stops the invoice.
            DOTerceiro dOTerceiro = DOTerceiro.GetClienteByNIF(dados.Nif);
            if (dOTerceiro == null)
            {
                dOTerceiro = DOTerceiro.CriarCliente(dados.Nome, dados.Nif, dados.Morada, dados.CodigoPostal, dados.Localidade);
                if (dOTerceiro == null)
                    return Result.Error<ApiFaturarResposta>(Strings.ErroInserirTerceiro);
            }
            List<ItemVendaIV> lstProdutos = new List<ItemVendaIV>();
            // One line of quantity 1 is sold at the requested value, for the fixed item id 21715.
            lstProdutos.Add(new ItemVendaIV()
            {
                id = 21715,
                price = dados.Valor,
                pricePerUnit = dados.Valor,
                quantity = 1
            });
            ResultDocumento result = DocOperations.Venda(dOTerceiro, lstProdutos);
            if (!result.Ok)
                return Result.Error<ApiFaturarResposta>(result.Message);

            return Result.NewOk(new ApiFaturarResposta()
            {
                IdDocumento = result.Value.DocumentoID,
            });
        }

        [HttpGet]
        public HttpResponseMessage Documento(long id)
        {
            // The document is rendered with the current HTTP request; its bytes, file name and
            // MIME type come back from DocumentoPDF.
            var documento = DocumentoPDF.GeraPDF(id, new HttpRequestWrapper(HttpContext.Current.Request));

            var result = Request.CreateResponse(HttpStatusCode.OK);
            result.Content = new ByteArrayContent(documento.DocumentBytes);
            // The "attachment" disposition makes browsers download the content under
            // documento.Nome instead of showing it inline.
            result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
            {
                FileName = documento.Nome
            };
            result.Content.Headers.ContentType = new MediaTypeHeaderValue(documento.MimeType);

            return result;
        }
    }
}
