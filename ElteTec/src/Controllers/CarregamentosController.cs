/*
 * Web API endpoints for topping up a user's balance. They report whether top-ups are offered,
 * register or update a user's details with the payment platform, and list the top-up modes with
 * their fees. They also return or request Multibanco, PayShop, MB WAY and credit-authorisation
 * top-ups. Almost every action first loads the user (DOUtilizador) or the user's active reference
 * record (DOReferenciaUtilizador), returns an error Result when it is missing, then hands the work
 * to PlataformaCarregamento or DocOperations and copies the answer into an Api* model.
 * GetReferenciaPayShop is the only action here that writes to the database, storing a newly
 * requested PayShop reference on the record.
 */
using ElteTec.Models;
using QuabeLor.Core.Types;
using QuabeLor.Core.WebApi;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Carregamentos;
using SIGE.Business.Logica.Documentos;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Business.Logica.PlataformaPagamentos;
using SIGE.Business.Types;
using SIGE.Business.ViewModels;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;

namespace ElteTec.Controllers
{
    /// <summary>
    /// Declared on the class, so the GalmelioSecurity filter applies to every action below.
    /// </summary>
    [GalmelioSecurity]
    public class CarregamentosController : ApiController
    {
        [HttpGet]
        public Result<bool> CarregamentoAtivo()
        {
            // When the SIGA integration is active and products are sold through the SIGA account,
            // top-ups are reported as unavailable whatever the Multibanco setting says; otherwise
            // the Multibanco visibility flag is the answer.
            if (App.Parametros.Integracao.IntegracaoSIGAActiva && App.Parametros.Integracao.VendeProdutosPelaContaSIGA)
                return Result.NewOk(false);
            return Result.NewOk(App.Parametros.Multibanco.MultibancoVisivel);
        }

        [HttpPost]
        public Result RegistarUtilizador(ApiCarregamentosDadosUtilizador registo)
        {
            DOUtilizador utilizador = DOUtilizador.GetById(registo.UtilizadorID);
            if (utilizador == null)
                return Result.Error("Utilizador inválido");

            // Registration is delegated whole to the platform and its Result is passed back
            // unchanged; the trailing argument is always an empty string.
            return PlataformaCarregamento.RegistarUtilizador(utilizador, registo.Nome, registo.Morada, registo.Localidade, registo.CodigoPostal, registo.NIF, registo.Email, registo.Telemovel, "");
        }

        [HttpPost]
        public Result AtualizarUtilizador(ApiCarregamentosDadosUtilizador registo)
        {
            DOUtilizador utilizador = DOUtilizador.GetById(registo.UtilizadorID);
            if (utilizador == null)
                return Result.Error("Utilizador inválido");

            // Unlike registration, updating also needs the user's active reference record, which
            // is handed to the platform together with the new details.
            DOReferenciaUtilizador referencia = DOReferenciaUtilizador.GetAtivoByUtilizador(registo.UtilizadorID);

            return PlataformaCarregamento.AlteraDadosUtilizador(referencia, utilizador, registo.Nome, registo.Morada, registo.Localidade,
                                                                registo.CodigoPostal, registo.NIF, registo.Email, registo.Telemovel, "");
        }

        [HttpGet]
        public Result<ApiCarregamentosDadosUtilizador> GetDadosUtilizador(long utilizadorID)
        {
            // Uses GetUserReferencia, not the GetAtivoByUtilizador lookup of the other actions,
            // and maps the stored customer fields one to one; the UtilizadorID returned is the
            // record's refUtilizador.
            DOReferenciaUtilizador referencia = DOReferenciaUtilizador.GetUserReferencia(utilizadorID);
            if (referencia == null)
                return Result.Error((ApiCarregamentosDadosUtilizador)null, "Não tem registo ativo na valnotrawallet");

            return Result.NewOk(new ApiCarregamentosDadosUtilizador()
            {
                UtilizadorID = referencia.refUtilizador,
                CodigoPostal = referencia.CodigoPostal,
                Email = referencia.EmailCliente,
                Localidade = referencia.LocalidadeCliente,
                Morada = referencia.MoradaCliente,
                NIF = referencia.NIFCliente,
                Nome = referencia.NomeCliente,
                Telemovel = referencia.Telemovel
            });
        }

        [HttpGet]
        public Result<List<ApiCarregamentosTipo>> GetModosDisponiveis(long utilizadorID)
        {
            if (!App.Parametros.Multibanco.MultibancoVisivel)
                return Result.Error<List<ApiCarregamentosTipo>>("Não tem registo ativo na valnotrawallet");

            bool referenciaExists = DOReferenciaUtilizador.UserReferenciaExists(utilizadorID);
            // A user without a reference record gets an Ok result with a null list, not an error,
            // so callers must read null as "no modes".
            if (!referenciaExists)
                return Result.NewOk((List<ApiCarregamentosTipo>)null);

            DOUtilizador utilizadorSIGE = DOUtilizador.GetById(utilizadorID);
            // The available modes depend on the user's type, with a null type falling back to its
            // default value; a failed lookup also yields Ok with a null list.
            Result<List<TiposCarregamentoVM>> resultModos = PlataformaCarregamento.GetTiposCarregamento(utilizadorSIGE.Tipo.GetValueOrDefault());
            if (!resultModos.Ok)
                return Result.NewOk((List<ApiCarregamentosTipo>)null);

            // When the entity pays the fees, every mode is reported without a fee, which also
            // leaves its commission lines empty.
            bool entidadePagaTaxas = PlataformaCarregamento.EntidadePagaTaxas(utilizadorSIGE); 

            List<ApiCarregamentosTipo> listTipoCarregamentos = new List<ApiCarregamentosTipo>();
            foreach (TiposCarregamentoVM item in resultModos.Value)
            {
                List<string> comissoesInfo = new List<string>();

                bool taxa = item.Taxa;
                if (entidadePagaTaxas)
                    taxa = false;

                // Commission lines are built only for modes that charge a fee. With a Portuguese
                // culture, Minimo 5, Maximo 20 and a fixed 1.5 give "Entre 5,00 € e 20,00 € - 1,50
                // €", while a percentage of 2 ends in "- 2%".
                if (item.Comissoes != null && taxa)
                {
                    foreach (LvComissoes itemComissao in item.Comissoes)
                    {
                        string valorTipo = (itemComissao.TipoValor == ValorTipos.Euros) ? itemComissao.Valor.ToString("C") : itemComissao.Valor.ToString() + "%";
                        comissoesInfo.Add("Entre " + itemComissao.Minimo.ToString("C") + " e " + itemComissao.Maximo.ToString("C") + " - " + valorTipo);
                    }
                }

                List<decimal> montantes = null;
                // Suggested fixed amounts are derived from the minimum only for the Unica and
                // ServicoMinimoGarantido modes; every other mode sends Montantes as null.
                if (item.Tipo == TiposCarregamentosMultibanco.Unica || item.Tipo == TiposCarregamentosMultibanco.ServicoMinimoGarantido)
                {
                    montantes = CarregamentoHelper.GetMontantesValorFixo(item.ValorMinimo);
                }

                listTipoCarregamentos.Add(new ApiCarregamentosTipo()
                {
                    Tipo = item.Tipo,
                    Taxa = taxa,
                    ValorMaximo = item.ValorMaximo,
                    ValorMinimo = item.ValorMinimo,
                    Comissoes = comissoesInfo,
                    Montantes = montantes
                });
            }

            return Result.NewOk(listTipoCarregamentos);
        }

        [HttpGet]
        public Result<ApiCarregamentosTaxa> CalcularTaxa(string montante, int tipo)
        {
            // Validation and fee calculation happen in the platform. A failed call becomes an
            // error, but a successful call can still carry Ok=false and a message in its body,
            // which is passed through with the allowed minimum and maximum.
            Result<TaxaResponse> result = PlataformaCarregamento.GetTaxa(montante, tipo);
            if (!result.Ok)
                return Result.Error<ApiCarregamentosTaxa>(result.Message);
            return Result.NewOk(new ApiCarregamentosTaxa()
            {
                Messagem = result.Value.Message,
                Ok = result.Value.Ok,
                MontanteMaximo = result.Value.MontanteMaximo,
                MontanteMinimo = result.Value.MontanteMinimo,
                Taxa = result.Value.Taxa
            });
        }


        [HttpGet]
        public Result<ApiCarregamentosResposta> GetReferenciaMultibanco(long utilizadorID)
        {
            // Entity and reference are read straight from the active record; no platform call is
            // made.
            DOReferenciaUtilizador registo = DOReferenciaUtilizador.GetAtivoByUtilizador(utilizadorID);
            if (registo == null)
                return Result.Error<ApiCarregamentosResposta>("Não tem registo ativo na valnotrawallet");

            return Result.NewOk(new ApiCarregamentosResposta()
            {
                Entidade = registo.Entidade,
                Referencia = registo.Referencia
            });
        }

        [HttpGet]
        public Result<ApiCarregamentosResposta> GetReferenciaPayShop(long utilizadorID)
        {
            DOReferenciaUtilizador registo = DOReferenciaUtilizador.GetAtivoByUtilizador(utilizadorID);
            if (registo == null)
                return Result.Error<ApiCarregamentosResposta>("Não tem registo ativo na valnotrawallet");

            string referencia;
            // A PayShop reference is requested from the platform only while the record has none,
            // then stored with App.DB2.Update so later calls return the same reference without
            // asking again.
            if (string.IsNullOrEmpty(registo.ReferenciaPayShop))
            {
                DOUtilizador utilizadorSIGE = DOUtilizador.GetById(utilizadorID);
                Result<PedidoReferenciaResponse> result = PlataformaCarregamento.PedidoReferenciaPayShop(utilizadorSIGE);
                if (!result.Ok)
                    return Result.Error<ApiCarregamentosResposta>("Ocorreu um erro ao realizar a operação.");
                referencia = result.Value.Referencia;
                registo.ReferenciaPayShop = referencia;
                App.DB2.Update(registo);
            }
            else
                referencia = registo.ReferenciaPayShop;

            // PayShop answers carry no entity, so Entidade is sent as an empty string.
            return Result.NewOk(new ApiCarregamentosResposta()
            {
                Entidade = "",
                Referencia = referencia
            });
        }

        [HttpGet]
        public Result<ApiCarregamentosMBWay> GetCarregamentoMBWay(long utilizadorID)
        {
            DOReferenciaUtilizador registo = DOReferenciaUtilizador.GetAtivoByUtilizador(utilizadorID);
            if (registo == null)
                return Result.Error<ApiCarregamentosMBWay>("Não tem registo ativo na valnotrawallet");

            // Only the phone number stored on the active record is returned for MB WAY.
            return Result.NewOk(new ApiCarregamentosMBWay()
            {
                Telemovel = registo.Telemovel
            });
        }

        [HttpPost]
        public Result<ApiCarregamentosResposta> CarregamentoMultibancoOnline(long utilizadorID, decimal valor)
        {
            DOReferenciaUtilizador registo = DOReferenciaUtilizador.GetAtivoByUtilizador(utilizadorID);

            if (registo == null)
                return Result.Error<ApiCarregamentosResposta>("Não tem registo ativo na valnotrawallet");

            // The platform creates a Multibanco reference for this amount; the amount in the reply
            // is formatted as currency in the current culture.
            Result<PedidoReferenciaResponse> result = PlataformaCarregamento.CarregarUtilizadorNow(registo, valor);
            if (!result.Ok)
                return Result.Error<ApiCarregamentosResposta>(result.Message);

            return Result.NewOk(new ApiCarregamentosResposta()
            {
                Entidade = result.Value.Entidade,
                Referencia = result.Value.Referencia,
                Montante = result.Value.Valor.ToString("C")
            });
        }

        [HttpPost]
        public Result<ApiCarregamentosResposta> CarregamentoMBWAY(long utilizadorID, long numeroTelemovel, decimal valor)
        {
            DOReferenciaUtilizador registo = DOReferenciaUtilizador.GetAtivoByUtilizador(utilizadorID);

            if (registo == null)
                return Result.Error<ApiCarregamentosResposta>("Não tem registo ativo na valnotrawallet");

            // The phone to charge comes from the request, not from the record, and is passed as
            // text together with the fixed code "4"; only the charged amount is returned.
            Result<CarregamentoPagamentoResponse> result = PlataformaCarregamento.CarregarUtilizador(registo, valor, "4", numeroTelemovel.ToString());
            if (!result.Ok)
                return Result.Error<ApiCarregamentosResposta>(result.Message);

            return Result.NewOk(new ApiCarregamentosResposta()
            {
                Montante = result.Value.Valor.ToString("C")
            });
        }

        [HttpPost]
        public Result<ApiCarregamentosResposta> CarregamentoAutorizacaoCredito(long utilizadorID, decimal valor)
        {
            DOUtilizador utilizadorSIGE = DOUtilizador.GetById(utilizadorID);
            if (utilizadorSIGE == null)
                return Result.Error<ApiCarregamentosResposta>("Utilizador não encontrado");

            // The credit authorisation is issued as a document on the user's normal account, using
            // the series and plan set in the Multibanco parameters; the reply's amount is that
            // document's Total.
            Result<DODocumento> result = DocOperations.AutorizacaoDeCredito(valor, utilizadorSIGE.GetUtilizadorContaNormal().ID,
                                                                            App.Parametros.Multibanco.SerieAutorizacaoDeCredito, App.Parametros.Multibanco.PlanoAutorizacaoDeCredito);

            // A failed authorisation returns its message as an error.
            if (!result.Ok)
                return Result.Error<ApiCarregamentosResposta>(result.Message);

            return Result.NewOk(new ApiCarregamentosResposta()
            {
                Montante = result.Value.Total.Value.ToString("C")
            });
        }

        /// <summary>
        /// Obter url termos e condições
        /// </summary>
        /// <param name="utilizadorID"></param>
        [HttpGet]
        public Result<string> GetTermosCondicoes(long utilizadorID)
        {
            // Returns the platform's terms-and-conditions HTML for this user as a plain string.
            DOUtilizador utilizadorSIGE = DOUtilizador.GetById(utilizadorID);
            string termos = PlataformaCarregamento.GetTermosCondicoesHtml(utilizadorSIGE);
            return Result.NewOk(termos);
        }
    }
}
