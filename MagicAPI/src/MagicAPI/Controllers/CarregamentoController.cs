/*
 * Serves the wallet top-up endpoints. CarregamentoDisponivel tells a client which payment
 * interface applies, chosen from App.Parametros: SIGA, the payment gateway, or the ValnotraWallet
 * platform. Wallet actions first look up the user's active DOReferenciaUtilizador record and then
 * call PlataformaCarregamento or DocOperations. Gateway actions go straight to GatewayPagamento.
 * ModosDisponiveis is shared by GetModosDisponiveis and CarregamentoDisponivel to build each
 * mode's limits and commission text, and amounts come back formatted with the current culture's
 * currency format.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using Magic;
using Magic.Models;
using Microsoft.IdentityModel.Tokens;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Business.Logica.PlataformaPagamentos;
using SIGE.Business.SIGA;
using SIGE.Business.ViewModels;
using MioResources;

namespace MagicAPI.Controllers
{
    [ApiSecurity]
    public class CarregamentoController : ApiController
    {
        [HttpGet]
        public Result<bool> CarregamentoAtivo()
        {
            //Não permite carregar online se tiver integração com SIGA
            if (App.Parametros.Integracao.IntegracaoSIGAActiva && App.Parametros.Integracao.VendeProdutosPelaContaSIGA)//Proteção para organizações que apenas queiram carregamentos via SIGA
                return Result.NewOk(false);
            // When the SIGA check does not apply, online top-up availability depends only on
            // MultibancoVisivel.
            return Result.NewOk(App.Parametros.Multibanco.MultibancoVisivel);
        }

        [HttpGet]
        public Result<string> GetUrlSIGA(long utilizadorID)
        {
            // The Result from SIGALogin is returned unchanged, so its error message reaches the
            // client as is.
            return SIGALogin.GetLinkCarregamento(utilizadorID);
        }

        [HttpGet]
        public Result<List<ApiCarregamentoTipo>> GetModosDisponiveis(long utilizadorID)
        {
            // Uses the same visibility flag as CarregamentoAtivo and checks it before any user
            // lookup.
            if (!App.Parametros.Multibanco.MultibancoVisivel)
                return Result.Error<List<ApiCarregamentoTipo>>("Não tem registo ativo na unicarwallet");

            // This can be null when the user has no active reference or the type query fails, and
            // it is still wrapped as Ok.
            var modos = ModosDisponiveis(utilizadorID);
            return Result.NewOk(modos);
        }

        [HttpGet]
        public Result<ApiCarregamento> CarregamentoDisponivel(long utilizadorID)
        {
            var dados = new ApiCarregamento ( );
            // Ativo is always true; only Interface and Tipos change with the configuration.
            dados.Ativo = true;
            // SIGA integration takes precedence over the Multibanco settings, and in that case
            // Tipos is left unset.
            if ( App.Parametros.Integracao.IntegracaoSIGAActiva )
            {
                dados.Interface = InterfacePagamento.SIGA;
                return Result.NewOk(dados);
            }
            else if (App.Parametros.Multibanco.APIPagamentoTipos != APIPagamentoTipos.ValnotraWallet)
            {
                dados.Interface = InterfacePagamento.Gateway;
                dados.Tipos = new List<ApiCarregamentoTipo>();
                dados.Tipos.Add(new ApiCarregamentoTipo() { Tipo = TiposCarregamentosMultibanco.Multibanco, Taxa = false, ValorMinimo = App.Parametros.Multibanco.MontanteMinimo, ValorMaximo = App.Parametros.Multibanco.MontanteMaximo });
                dados.Tipos.Add(new ApiCarregamentoTipo() { Tipo = TiposCarregamentosMultibanco.MBWay, Taxa = false, ValorMinimo = App.Parametros.Multibanco.MontanteMinimo, ValorMaximo = App.Parametros.Multibanco.MontanteMaximo });
                return Result.NewOk(dados);
            }
            // Only the wallet interface lists modes per user, and the list can be null as
            // described for ModosDisponiveis.
            dados.Interface = InterfacePagamento.ValnotraWallet;
            dados.Tipos = ModosDisponiveis(utilizadorID);
            return Result.NewOk(dados);
        }

        #region API WALLET

        /// <summary>
        /// Returns null when the user has no active reference or the platform rejects the type
        /// query; otherwise it returns one entry per mode reported for the user's Tipo.
        /// </summary>
        List<ApiCarregamentoTipo> ModosDisponiveis(long utilizadorID)
        {
            var referencia = DOReferenciaUtilizador.GetAtivoByUtilizador(utilizadorID);
            if (referencia == null)
                return null;

            var utilizador = DOUtilizador.GetById(utilizadorID);
            // A null user Tipo is sent as 0.
            var r = PlataformaCarregamento.GetTiposCarregamento(utilizador.Tipo ?? 0);
            if (!r.Ok)
                return null;

            var taxasEntidade = PlataformaCarregamento.EntidadePagaTaxas(utilizador);
            var lista = new List<ApiCarregamentoTipo>();
            foreach (var it in r.Value)
            {
                var comissoes = new List<string>();
                var taxa = it.Taxa;
                // When the entity pays the fees, every mode is reported without a fee, so its
                // commission list stays empty.
                if (taxasEntidade)
                    taxa = false;
                if (it.Comissoes != null && taxa)
                {
                    foreach (var comissao in it.Comissoes)
                    {
                        // A fixed-value commission is shown in currency format and any other kind
                        // as a percentage: a Valor of 1.5 becomes the currency text for 1.5 when
                        // TipoValor is Valor, and "1.5%" otherwise.
                        var tipo = comissao.TipoValor == ValorTipos.Valor ? comissao.Valor.ToString("C") : comissao.Valor + "%";
                        // Each line gives the Strings.Entre text, the minimum, the Strings.e text,
                        // the maximum, a dash, and then the amount from the previous line.
                        comissoes.Add(Strings.Entre + " " + comissao.Minimo.ToString("C") + " " + Strings.e + " " + comissao.Maximo.ToString("C") + " - " + tipo);
                    }
                }
                // Comissoes is always a list, and it is empty whenever the mode carries no fee.
                lista.Add(new ApiCarregamentoTipo() { Tipo = it.Tipo, Taxa = taxa, ValorMaximo = it.ValorMaximo, ValorMinimo = it.ValorMinimo, Comissoes = comissoes });
            }
            return lista;
        }

        [HttpPost]
        public Result RegistarUtilizador(ApiCarregamentoRegisto registo)
        {
            var utilizador = DOUtilizador.GetById(registo.UtilizadorID);
            if (utilizador == null)
                return Result.Error("Utilizador inválido");
            // The registration data goes to PlataformaCarregamento as received, and its Result is
            // returned directly.
            return PlataformaCarregamento.RegistarUtilizador(utilizador, registo.Nome, registo.Morada, registo.localidade, registo.CodigoPostal, registo.NIF, registo.Email, registo.Telemovel, "");
        }

        [HttpGet]
        public Result<ApiCarregamentoTaxa> CalcularTaxa(string montante, int tipo)
        {
            // Montante stays a string here, so parsing it and checking the limits are left to
            // GetTaxa.
            var r = PlataformaCarregamento.GetTaxa(montante, tipo);
            if (!r.Ok)
                return Result.Error<ApiCarregamentoTaxa>(r.Message);
            // Only an outer failure becomes an error; if the inner Ok is false, the reply is still
            // a successful Result with Ok and Messagem copied in.
            return Result.NewOk(new ApiCarregamentoTaxa() { Messagem = r.Value.Message, Ok = r.Value.Ok, MontanteMaximo = r.Value.MontanteMaximo, MontanteMinimo = r.Value.MontanteMinimo, Taxa = r.Value.Taxa });
        }

        [HttpGet]
        public Result<ApiCarregamentoResposta> GetReferenciaMultibanco(long utilizadorID)
        {
            var referencia = DOReferenciaUtilizador.GetAtivoByUtilizador(utilizadorID);
            if (referencia == null)
                return Result.Error<ApiCarregamentoResposta>("Não tem registo ativo na unicarwallet");
            return Result.NewOk(new ApiCarregamentoResposta() { Entidade = referencia.Entidade, Referencia = referencia.Referencia });
        }

        [HttpGet]
        public Result<ApiCarregamentoResposta> GetReferenciaPayShop(long utilizadorID)
        {
            var referencia = DOReferenciaUtilizador.GetAtivoByUtilizador(utilizadorID);
            if (referencia == null)
                return Result.Error<ApiCarregamentoResposta>("Não tem registo ativo na unicarwallet");
            string payshop;
            // The PayShop reference is requested only once and then stored on the reference
            // record.
            if (String.IsNullOrEmpty(referencia.ReferenciaPayShop))
            {
                var utilizador = DOUtilizador.GetById(utilizadorID);
                var r = PlataformaCarregamento.PedidoReferenciaPayShop(utilizador);
                if (!r.Ok)
                    return Result.Error<ApiCarregamentoResposta>(Strings.Ocorreu_um_erro_ao_realizar_a_operacao);
                payshop = r.Value.Referencia;
                referencia.ReferenciaPayShop = payshop;
                // Saving the record is what sends later calls to the else branch instead of asking
                // for a new reference.
                App.DB2.Update(referencia);
            }
            else
                payshop = referencia.ReferenciaPayShop;
            // A PayShop reply has no entity, so Entidade is empty.
            return Result.NewOk(new ApiCarregamentoResposta() { Entidade = "", Referencia = payshop });
        }

        [HttpPost]
        public Result<ApiCarregamentoResposta> CarregamentoMultibancoOnline(long utilizadorID, decimal valor)
        {
            var referencia = DOReferenciaUtilizador.GetAtivoByUtilizador(utilizadorID);
            if (referencia == null)
                return Result.Error<ApiCarregamentoResposta>("Não tem registo ativo na unicarwallet");
            // The entity, reference and amount all come from the platform's answer, not from the
            // request.
            var r = PlataformaCarregamento.CarregarUtilizadorNow(referencia, valor);
            if (!r.Ok)
                return Result.Error<ApiCarregamentoResposta>(r.Message);
            return Result.NewOk(new ApiCarregamentoResposta() { Entidade = r.Value.Entidade, Referencia = r.Value.Referencia, Montante = r.Value.Valor.ToString("C") });
        }

        [HttpPost]
        public Result<ApiCarregamentoResposta> CarregamentoMBWAY(long utilizadorID, long numeroTelemovel, decimal valor)
        {
            var referencia = DOReferenciaUtilizador.GetAtivoByUtilizador(utilizadorID);
            if (referencia == null)
                return Result.Error<ApiCarregamentoResposta>("Não tem registo ativo na unicarwallet");
            // The phone number is passed to the platform as text.
            var r = PlataformaCarregamento.CarregarUtilizador(referencia, valor, "4", numeroTelemovel.ToString());
            if (!r.Ok)
                return Result.Error<ApiCarregamentoResposta>(r.Message);
            return Result.NewOk(new ApiCarregamentoResposta() { Montante = r.Value.Valor.ToString("C") });
        }

        [HttpPost]
        public Result<ApiCarregamentoResposta> CarregamentoAutorizacaoCredito(long utilizadorID, decimal valor)
        {
            var utilizador = DOUtilizador.GetById(utilizadorID);
            if (utilizador == null)
                return Result.Error<ApiCarregamentoResposta>("Utilizador não encontrado");
            // The credit authorization is issued against the user's normal account, using the
            // series and plan set in the Multibanco parameters.
            var r = DocOperations.AutorizacaoDeCredito(valor, utilizador.GetUtilizadorContaNormal().ID, App.Parametros.Multibanco.SerieAutorizacaoDeCredito, App.Parametros.Multibanco.PlanoAutorizacaoDeCredito);
            if (!r.Ok)
                return Result.Error<ApiCarregamentoResposta>(r.Message);
            return Result.NewOk(new ApiCarregamentoResposta() { Montante = r.Value.Total.Value.ToString("C") }, "Autorização de crédito realizada com sucesso");
        }

        [HttpGet]
        public Result<string> GetTermosCondicoes(long utilizadorID)
        {
            var utilizador = DOUtilizador.GetById(utilizadorID);
            // The HTML is built by PlataformaCarregamento for this user and returned as a string.
            var termos = PlataformaCarregamento.GetTermosCondicoesHtml(utilizador);
            return Result.NewOk(termos);
        }

        [HttpGet]
        public Result<string> GetTermosCondicoesPdf(long utilizadorID)
        {
            var utilizador = DOUtilizador.GetById(utilizadorID);
            // The PDF content comes back as a string from PlataformaCarregamento.
            var termos = PlataformaCarregamento.GetTermosCondicoesPdf(utilizador);
            return Result.NewOk(termos);
        }

        #endregion

        #region API GATEWAY

        [HttpPost]
        public async Task<Result<ApiCarregamentoResposta>> CarregamentoGatewayMultibanco(long utilizadorID, decimal valor)
        {
            // A new GatewayPagamento is created for each request, and no reference record is
            // checked first, unlike the wallet actions.
            var gateway = new GatewayPagamento();
            // The document type is Recibo, and the request is tagged with the API origin.
            var resposta = await gateway.CarregarMultibanco(utilizadorID, valor, GatewayTipoDocumento.Recibo, PedidoPagamentoOrigem.API);
            if (!resposta.Ok)
                return Result.Error<ApiCarregamentoResposta>(resposta.Message);
            // Montante repeats the requested value rather than a value returned by the gateway.
            return Result.NewOk(new ApiCarregamentoResposta() { Entidade = resposta.Value.Entidade, Referencia = resposta.Value.Referencia, Montante = valor.ToString("C") });
        }

        [HttpPost]
        public async Task<Result<ApiCarregamentoResposta>> CarregamentoGatewayMBWAY(long utilizadorID, long numeroTelemovel, decimal valor)
        {
            var gateway = new GatewayPagamento();
            var resposta = await gateway.CarregarMBWay(utilizadorID, valor, numeroTelemovel.ToString(), GatewayTipoDocumento.Recibo, PedidoPagamentoOrigem.API);
            if (!resposta.Ok)
                return Result.Error<ApiCarregamentoResposta>(resposta.Message);
            // An MB WAY reply carries only the formatted amount.
            return Result.NewOk(new ApiCarregamentoResposta() { Montante = valor.ToString("C") });
        }

        #endregion
    }
}
