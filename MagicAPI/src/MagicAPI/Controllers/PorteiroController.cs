/*
 * Backs a gatekeeper client: it lists access points, validates a card serial, card number or QR
 * code at a chosen point, and lists past passages there. The three validation actions differ only
 * in how the credential is read. Each calls ValidarAcesso with the server's current time and
 * passes the UserAccessResults through ConverteResposta, so all three answer with the same
 * ApiPorteiroAcessoResposta shape. Every action takes OperadorID, but none of the bodies uses it.
 */
using MagicAPI.Models;
using Magic;
using SIGE.Business.Data;
using System.Collections.Generic;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Logica.Acessos;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Utils;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;
using System;
using System.Linq;

namespace MagicAPI.Controllers
{
    public class PorteiroController : System.Web.Http.ApiController
    {
        /// <summary>
        /// Consulta os Pontos de Acesso para o Porteiro escolher qual é o ponto onde esta a exercer atividade
        /// </summary>
        [ApiSecurity]
        [System.Web.Http.HttpGet]
        public Result<List<NamedItem>> GetPostosAcesso(long OperadorID)
        {
            // Every access point is returned as a named item, with no filter by operator.
            var query = App.DB2.Query<DOAcessoPonto>()
                        .ToNamedItemList("");

            return Result.NewOk(query);
        }


        /// <summary>
        /// Valida um numero de serie lido atraves de uma leitura e um posto de acesso 
        /// </summary>
        [ApiSecurity]
        [System.Web.Http.HttpGet]
        public Result<ApiPorteiroAcessoResposta> ValidaAcessoSerial(long OperadorID, long pontoAcesso, AcessoTipos tipo, string serial)
        {
            // DateTime.Now is the server's local time, so the check is made for the moment the
            // request arrives.
            var resposta = ValidarAcesso.PorSerialCartao(serial, pontoAcesso, tipo, DateTime.Now);

            return ConverteResposta(resposta);
        }

        /// <summary>
        /// Valida um número de cartão lido atraves de uma leitura e um posto de acesso 
        /// </summary>
        [ApiSecurity]
        [System.Web.Http.HttpGet]
        public Result<ApiPorteiroAcessoResposta> ValidaAcessoCartao(long OperadorID, long pontoAcesso, AcessoTipos tipo, long NumeroCartao)
        {
            var resposta = ValidarAcesso.PorNumeroCartao(NumeroCartao, pontoAcesso, tipo, DateTime.Now);

            return ConverteResposta(resposta);
        }

        /// <summary>
        /// Valida um QR Code lido atraves de uma leitura e um posto de acesso 
        /// </summary>
        [ApiSecurity]
        [System.Web.Http.HttpGet]
        public Result<ApiPorteiroAcessoResposta> ValidaAcessoQRCode(long OperadorID, long pontoAcesso, AcessoTipos tipo, string qrcode)
        {
            // The QR text arrives Base64 encoded and is turned back into bytes and read as UTF-8
            // before validation. Input that is not valid Base64 makes Convert.FromBase64String
            // throw a FormatException.
            var sourceBytes = Convert.FromBase64String(qrcode);
            var finalText = System.Text.Encoding.UTF8.GetString(sourceBytes);

            var resposta = ValidarAcesso.PorQRCode(finalText, pontoAcesso, tipo, DateTime.Now);

            return ConverteResposta(resposta);
        }

        private Result<ApiPorteiroAcessoResposta> ConverteResposta(UserAccessResults resposta)
        {
            // The result can have no Utilizador, so the user fields use null propagation and come
            // back null instead of throwing. Sentido keeps only the first character of the
            // translated access type.
            var res = new ApiPorteiroAcessoResposta
            {
                Autorizado = resposta.Permit,
                Motivo = resposta.Motivo,
                Sentido = resposta.AccessTypes.Translate().SafeLeft(1),
                Tipo = resposta.AccessTypes,
                Data = resposta.Data,
                UtilizadorID = resposta.Utilizador?.ID,
                ImagemID = resposta.Utilizador?.refImagem,
                Processo = resposta.Utilizador?.Processo,
                Nome = resposta.Utilizador?.Nome
            };

            // The response is always wrapped as a success; a refusal is reported through
            // Autorizado and Motivo, not through the Result.
            return Result.NewOk(res);
        }

        /// <summary>
        /// Consulta o Historico de Passagens (utilizadores) num posto de acesso 
        /// </summary>
        [ApiSecurity]
        [System.Web.Http.HttpGet]
        public Result<List<ApiPorteiroAcesso>> GetHistorico(long OperadorID, long pontoAcesso, int linesPerPage, int page)
        {
            // The left join keeps passages with no matching user, whose Nome and Processo are then
            // null. InOut 1 maps to 'Entrada', 9 to 'Saída' and anything else to 'Indefinido'.
            // Only TipoAcesso 0 counts as authorised. Deleted rows are excluded and the newest
            // come first.
            var res = App.DB2.Query<ApiPorteiroAcesso>()
                        .LeftJoin<DOUtilizador>("tblUtilizadorAcesso.refUtilizador = tblUtilizador.UtilizadorID","",true, true)
                        .Where("tblUtilizadorAcesso.deleted=0 and tblUtilizadorAcesso.refPontoAcesso = @pontoAcesso")
                        .Columns("tblUtilizadorAcesso.UtilizadorAcessoID as ID",
                                 "tblUtilizadorAcesso.Data",
                                 "tblUtilizador.Nome",
                                 "tblUtilizador.Processo",
                                 "CASE InOut WHEN 1 THEN 'Entrada' When 9 THEN 'Saída' ELSE 'Indefinido' END as Sentido",
                                 "Motivo as Resultado",
                                 "CASE TipoAcesso WHEN 0 THEN CAST(1 as BIT) ELSE  CAST(0 as BIT) END as Autorizado")
                        .OrderByDescending("Data")
                        .Parameters(new
                        {
                            pontoAcesso = pontoAcesso
                        })
                        .Page(linesPerPage, page);
            
            // The paged result is cast to a list so it fits the Result wrapper.
            return Result.NewOk((List<ApiPorteiroAcesso>)res);
        }

    }
}
