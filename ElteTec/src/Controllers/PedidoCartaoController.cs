/*
 * Provides three card-request endpoints, each guarded by PedidoCartaoSecurity: one lists open
 * requests newer than a given moment, one returns a request's generated file as a zip download,
 * and one sets a request's state. The listing includes tblCartaoPedido.CartaoPedidoID, which is
 * the value the other two endpoints take as pedidocartaoID. The methods share no state; each
 * builds its own query or load through App.DB2.
 */
using ElteTec.Models;
using QuabeLor.Core.Types;
using QuabeLor.Core.WebApi;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Cartoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace ElteTec.Controllers
{
    public class PedidoCartaoController : ApiController
    {
        [HttpGet]
        [PedidoCartaoSecurity]
        public Result<List<ApiPedidoCartao>> ObterPedidoCartaoApartirDe(DateTime data)
        {
            // The left join keeps requests that have no configuration row; for those, the three
            // configuration columns come back empty. The date test is strict, so a request dated
            // exactly at data is left out.
            var list = App.DB2.Query<DOCartaoPedido>()
                            .LeftJoin(new DOCartaoPedidoConfiguracao(), "tblCartaoPedidoConfiguracao.refCartaoPedido = tblCartaoPedido.CartaoPedidoID")
                              .Columns("tblCartaoPedido.CartaoPedidoID",
                                    "tblCartaoPedido.Data",
                                    "tblCartaoPedido.Estado",
                                    "tblCartaoPedidoConfiguracao.ImprimirFotografia",
                                    "tblCartaoPedidoConfiguracao.NomeTipoAbreviatura",
                                    "tblCartaoPedidoConfiguracao.NomeMaxCaracteres")
                            .Where("tblCartaoPedido.Data > @Data")
                            .Parameters(new { Data = data });

            list.Where("tblCartaoPedido.Estado = 1");//Apenas Pedidos "Em Aberto"

            return Result.NewOk(list.ToList<ApiPedidoCartao>());
        }

        [HttpGet]
        [PedidoCartaoSecurity]
        public HttpResponseMessage DownloadPedidoCartao(long pedidocartaoID)
        {
            var pedidoCartao = App.DB2.FindByKey<DOCartaoPedido>(pedidocartaoID);
            // An unknown ID answers with status 500 and no body, not with a Result error.
            if (pedidoCartao == null) return new HttpResponseMessage(HttpStatusCode.InternalServerError);

            // Joins the system ID and the request ID, so a system ID of S and request 42 give
            // "S_42.zip".
            var fileName = DOLicenca.SysID() + "_" + pedidocartaoID + ".zip";

            var returnedResult = new HttpResponseMessage(HttpStatusCode.OK);

            using (var ms = new System.IO.MemoryStream())
            {
                using (var stream = PedidoCartao.GeraFicheiro(pedidocartaoID))
                {
                    // Rewinds before copying, so the copy starts at the first byte wherever the
                    // generated stream's position was left.
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    stream.CopyTo(ms);
                }

                // The whole file is copied into a byte array here, so the generated stream can be
                // disposed before the response is sent.
                returnedResult.Content = new ByteArrayContent(ms.ToArray());
                returnedResult.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                returnedResult.Content.Headers.ContentDisposition.FileName = fileName;
                returnedResult.Content.Headers.ContentType = new MediaTypeHeaderValue("application/zip");

                return returnedResult;
            }
        }

        [HttpPost]
        [PedidoCartaoSecurity]
        public Result AtualizacaoEstado (long pedidocartaoID, CartaoPedidoEstados estado)
        {
            var pedidoCartao = App.DB2.FindByKey<DOCartaoPedido>(pedidocartaoID);
            if (pedidoCartao == null) return Result.Error("Pedido de cartão não encontrado");

            // Any CartaoPedidoEstados value is stored as given, and the Save result goes back to
            // the caller unchanged.
            pedidoCartao.Estado = estado;
            return App.DB2.Save(pedidoCartao);
        }
    }
}
