/*
 * Serves the HTTP endpoints of a canteen terminal. It lists the canteens an operator may see and
 * the meal periods, and totals the booked and served meals per product for one day. It also
 * records meal consumption from a card number, a serial or a QR code, and pages through today's
 * access log for a canteen. All consumption endpoints share one static lock, so only one
 * consumption runs at a time in this process. QR payloads of 10 or 13 characters are handled here
 * as meal tickets by ConsumirSenhaRefeicao and written to the access log. Every other payload,
 * card and serial goes to RefeitorioHelper, and ConverteResposta maps its answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using QuabeLor.Core.Types;
using System.Web.Http;
using QuabeLor.Core.DataObjects;
using System.Data.SqlClient;
using MioResources;
using QuabeLor.Core;
using QuabeLor.Core.Utils;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using Magic;
using Magic.Models;
using MagicAPI.Models;


namespace MagicAPI.Controllers
{
    public class RefeitorioController : ApiController
    {
        private static NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static so that every controller instance, one per request, locks the same object, which
        /// serialises all consumption calls in the process.
        /// </summary>
        private static readonly object consumirSenha = new object();

        [Magic.ApiSecurity]
        [HttpGet]
        public Result<List<NamedItem>> GetRefeitorios(long OperadorID)
        {
            // When the operator has no canteen permissions the list is empty, no ID filter is
            // added, and every canteen is returned.
            var perms = DOPermissoesVisualizacao.GetByOperadorAndTipo(OperadorID, PermissoesVisualizacaoOperador.Refeitorio).ToValueList<long>("refRefeitorio");

            var query = App.DB2.Query<DORefeitorio>();
            if (perms.Count > 0)
                query.In("ID", perms);

            return Result.NewOk(query.ToNamedItemList());
        }

        [Magic.ApiSecurity]
        [HttpGet]
        public Result<List<NamedItem>> GetPeriodos(long refeitorioID)
        {
            var data = App.DB2.Query<DOProdPeriodo>().ToNamedItemList();
            return Result.NewOk(data);
        }

        [Magic.ApiSecurity]
        [HttpGet]
        public Result<List<ApiRefeitorioMarcacaoConsumo>> GetMarcacoesConsumos(long refeitorioID, long periodoID, DateTime data)
        {
            // Rows are grouped by product description and by whether Restricoes is set, so one
            // product can appear twice. Example: a row with 3 booked and 1 consumed adds 2 to
            // PorServirNormal when IsMulta is 0, or to PorServirMulta when IsMulta is 1. A row
            // with more consumed than booked adds 0, never a negative number.
            var refeicoes = 
                App.DB2.Query<DORefeicao>()
                    .InnerJoin<DOProduto>("tblProduto.ProdutoID = tblRefeicao.refproduto")
                    .Where("tblRefeicao.DataRefeicao = @data AND tblRefeicao.refRefeitorio = @refeitorioID AND  tblRefeicao.refPeriodo = @periodoID")
                    .Parameters(new { data = data.Date, refeitorioID = refeitorioID, periodoID = periodoID })
                    .Columns("tblProduto.Descricao as NomeRefeicao", 
                     "sum(RefeicoesMarcadas) as TotalMarcadas", 
                     "sum(RefeicoesConsumidas) as TotalServidas", 
                     "sum(case when IsMulta = 0 and RefeicoesMarcadas > RefeicoesConsumidas then RefeicoesMarcadas - RefeicoesConsumidas else 0 end) as PorServirNormal", 
                     "sum(case when IsMulta = 1 and RefeicoesMarcadas > RefeicoesConsumidas then RefeicoesMarcadas - RefeicoesConsumidas else 0 end) as PorServirMulta",
                     "case when tblRefeicao.Restricoes is null then Cast(0 as bit) else Cast(1 as bit) end as TemRestricoes")
                    .GroupBy("tblProduto.Descricao", "case when tblRefeicao.Restricoes is null then Cast(0 as bit) else Cast(1 as bit) end")
                    .ToList<ApiRefeitorioMarcacaoConsumo>();

            return Result.NewOk(refeicoes);
        }

        [Magic.ApiSecurity]
        [HttpGet]
        public Result<ApiRefeitorioAcessoResposta> ConsumirPorCartao(long operadorID, long refeitorioID, long periodoID, long NumeroCartao)
        {
            // The lock covers the whole helper call, so two reads of the same card cannot
            // interleave.
            lock (consumirSenha)
            {
                var valor = SIGE.Business.Logica.Refeitorio.RefeitorioHelper.ConsumirPorNumeroCartao(refeitorioID, periodoID, NumeroCartao);
                return (ConverteResposta(valor));
            }
        }

        [Magic.ApiSecurity]
        [HttpGet]
        public Result<ApiRefeitorioAcessoResposta> ConsumirPorSerial(long operadorID, long refeitorioID, long periodoID, string serial)
        {
            lock (consumirSenha)
            {
                var valor = SIGE.Business.Logica.Refeitorio.RefeitorioHelper.ConsumirPorSerial(refeitorioID, periodoID, serial);
                return (ConverteResposta(valor));
            }
            
        }

        [Magic.ApiSecurity]
        [HttpGet]
        public Result<ApiRefeitorioAcessoResposta> ConsumirPorQRCode(long operadorID, long refeitorioID, long periodoID, string qrcode)
        {
            lock (consumirSenha)
                try
                {
                    Log.Debug(string.Format("ConsumirPorQRCode >  Periodo: {0} | QRCode: {1}", periodoID, qrcode));

                    // A qrcode that is not valid Base64 throws here, and the catch below turns
                    // that into an "Erro interno!" error result.
                    var bytesqrCode = Convert.FromBase64String(qrcode);
                    string qrString = System.Text.Encoding.UTF8.GetString(bytesqrCode);
                    // Only decoded strings of exactly 10 or 13 characters are treated as meal
                    // tickets. Every other length goes to the helper at the end.
                    if (qrString.Length == 10 || qrString.Length == 13) //Senha de refeição
                    {
                        string tmpCode = qrString;
                        // The 13-character form is narrowed by Parser.Frame before decoding, while
                        // the 10-character form is decoded as it stands.
                        if (qrString.Length == 13)
                            tmpCode = Parser.Frame("+D", "D", ref qrString);

                        // Leading zeros are trimmed and then the final digit is dropped. Example:
                        // a decoded "0000012345" becomes "12345", then "1234", giving ID 1234.
                        var ean = SecurityUtils.DecodeCB(tmpCode).TrimStart('0');
                        ean = ean.Remove(ean.Length - 1); //Remover ultimo algarismo que não pertence
                        var id = long.Parse(ean);

                        var result = ConsumirSenhaRefeicao(id, periodoID, refeitorioID);
                        // Every ticket attempt is logged, refusals included. The user ID falls
                        // back to 0 when the ticket has no user or was not found. The access
                        // counts as valid only when the result is Ok and Autorizado is true.
                        DOlogAcessoRefeitorio.RegistoAcesso(result.Value?.UtilizadorID ?? 0, result.Ok && result.Value.Autorizado, refeitorioID, result.Value?.ProdutoID, result.Message);
                        Log.Debug("Resposta : " + Newtonsoft.Json.JsonConvert.SerializeObject(result));
                        return result;
                    }

                    var valor = SIGE.Business.Logica.Refeitorio.RefeitorioHelper.ConsumirPorQRCode(refeitorioID, periodoID, qrString);
                    return (ConverteResposta( valor));
                }
                catch (Exception e)
                {
                    Log.Error(e);
                    return Result.Error(new ApiRefeitorioAcessoResposta(), "Erro interno!");
                }
        }

        /// <summary>
        /// Checks run in a fixed order: the ticket exists, it belongs to this canteen, it is dated
        /// today and it matches the period. Only then is one meal consumed. A missing ticket is the
        /// only case that returns an Error. Every refusal returns Ok with Autorizado false and the
        /// reason in Motivo, which the caller logs.
        /// </summary>
        private Result<ApiRefeitorioAcessoResposta> ConsumirSenhaRefeicao(long id, long? periodoID, long refeitorioID)
        {
            var refeicao = App.DB2.FindByKey<DORefeicao>(id);

            if (refeicao == null)
                return Result.Error(new ApiRefeitorioAcessoResposta(), "Senha de refeição inválida!");

            // The turno is looked up with the ticket's refPeriodo as the DOProdTurno key and is
            // passed on to ConsomeRefeicao.
            DOProdTurno turno = null;
            DOUtilizador utilizador = null;
            if (refeicao.refPeriodo.HasValue)
                turno = App.DB2.FindByKey<DOProdTurno>(refeicao.refPeriodo.Value);

            if (refeicao.refUtilizador.HasValue)
                utilizador = App.DB2.FindByKey<DOUtilizador>(refeicao.refUtilizador.Value);

            var refeitorio = App.DB2.FindByKey<DORefeitorio>(refeitorioID);

            var acesso = new ApiRefeitorioAcessoResposta()
            {
                Autorizado = false,
                Data = refeicao.DataRefeicao.GetValueOrDefault(),
                ImagemID = utilizador?.refImagem,
                Motivo = "",
                UtilizadorID = utilizador?.ID,
                Processo = utilizador?.Processo,
                Nome = utilizador?.NomeCompleto,
                ProdutoID = refeicao.Produto?.ID,
                Produto = refeicao.Produto?.Descricao
            };

            if (refeitorioID != refeicao.refRefeitorio)
            {
                acesso.Motivo = "Senha de refeição para outro refeitório!";
                return Result.NewOk(acesso, acesso.Motivo);
            }

            // The date is compared with the server's local date, not the date argument of any
            // request.
            if (refeicao.DataRefeicao.Value.Date != DateTime.Now.Date)
            {
                acesso.Motivo = MioResources.Strings.ARefeicaoNaoEstaMarcadaParaHoje;
                return Result.NewOk(acesso, acesso.Motivo);
            }
            
            //Consumir                
            if (periodoID != refeicao.refPeriodo)
            {
                acesso.Motivo = "Senha de refeição para período diferente!";
                return Result.NewOk(acesso, acesso.Motivo);
            }

            // Consumes a quantity of 1. If this fails, the business message becomes the refusal
            // reason, and the response is still Ok but not authorised.
            var result = DORefeicao.ConsomeRefeicao(refeicao, 1, turno, utilizador);
            if (!result.Ok)
            {
                acesso.Motivo = result.Message;
                return Result.NewOk(acesso, acesso.Motivo);
            }

            acesso.Autorizado = true;
            return Result.NewOk(acesso);
        }

        private Result<ApiRefeitorioAcessoResposta> ConverteResposta(Result<SIGE.Business.Logica.Refeitorio.ConsumoRefeitorioResult> resposta)
        {
            // An Error result is returned, stamped with the current time and carrying the helper's
            // message, when the helper gave no value or no RefeicaoResult.
            if (resposta.Value == null || resposta.Value.RefeicaoResult == null)
                return Result.Error(new ApiRefeitorioAcessoResposta() { Data = DateTime.Now}, resposta.Message);
            var result = resposta.Value.RefeicaoResult;
            // This mapping leaves ImagemID and ProdutoID at their defaults, unlike the ticket
            // path.
            var acesso = new ApiRefeitorioAcessoResposta()
            {
                Data = result.dateAccess,
                UtilizadorID = result.userId,
                Processo = result.processNumber,
                Nome = result.name,
                Autorizado = result.granted,
                Motivo = result.reason,
                Produto = result.product,
            };
            return Result.NewOk(acesso);
        }

        [Magic.ApiSecurity]
        [HttpGet]
        public Result<List<ApiRefeitorioAcesso>> GetHistorico(long OperadorID, long refeitorioID, int linesPerPage, int page)
        {
            // Takes only entries that are not deleted and fall strictly after midnight today,
            // newest first, in pages of linesPerPage. The page is then cast to a list for the
            // response.
            Page < ApiRefeitorioAcesso > result = App.DB2.Query<ApiRefeitorioAcesso>()
                .LeftJoin<DOUtilizador>("tblUtilizador.UtilizadorID = logAcessoRefeitorio.refutilizador")
                .LeftJoin<DOProduto>("tblProduto.ProdutoID = logAcessoRefeitorio.refProduto")
                .Where("logAcessoRefeitorio.deleted=0 and logAcessoRefeitorio.refRefeitorio = @refeitorioID and logAcessoRefeitorio.Data > @Data")
                .Parameters(new { refeitorioID = refeitorioID, Data = DateTime.Now.Date })
                .OrderByDescending("Data")
                .Columns(
                "logAcessoRefeitorio.ID",
                "logAcessoRefeitorio.Data",
                "tblUtilizador.Nome",
                "tblUtilizador.Processo",
                "tblProduto.Descricao as Produto",
                "logAcessoRefeitorio.Motivo as Resultado",
                "logAcessoRefeitorio.AcessoValido as Autorizado")
                .Page(linesPerPage, page);


            return Result.NewOk((List<ApiRefeitorioAcesso>)result);
        }

    }
}
