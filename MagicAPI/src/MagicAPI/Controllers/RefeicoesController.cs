/*
 * Web API controller for meal operations: checking whether a user has multiple meals, listing
 * meals, reading a day's menu, booking, buying, and changing a booked dish. Most actions hand
 * their parameters straight to InovarRefeicoes, RefeicoesHelper, DOUtilizador or SIGALogin. Ementa
 * and GetPratosDia query App.DB2 themselves. Settings in App.Parametros decide which branch runs:
 * SIGA integration, the simple or complex meal type, the cash sale mode and whether dish changes
 * are allowed. Comprar either books the meal directly or asks InovarRefeicoes.Comprar for a
 * payment reference, depending on the payment mode.
 */
using MagicAPI.Models;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using System;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Logica.Inovar;
using QuabeLor.Core.Types;
using System.Collections.Generic;
using SIGE.Business.Logica.Refeicoes;
using System.Threading.Tasks;
using SIGE.Business.Enums;
using SIGEBusiness.Enums;
using QuabeLor.Pages.ViewModels;
using Magic.Models;
using SIGE.Business.SIGA;
using Magic;
using System.Linq;
using InovarRefeicoes = SIGE.Business.Logica.Inovar.Refeicoes;

namespace MagicAPI.Controllers
{
    /// <summary>
    /// The attribute sits on the class, so it applies to every action below.
    /// </summary>
    [ApiSecurity()]
    public class RefeicoesController : System.Web.Http.ApiController
    {
        private static NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();


        [System.Web.Http.HttpGet]
        public Result<bool> TemRefeicoesMultiplas(long utilizadorID)
        {
            return Result.NewOk(DOUtilizador.HasRefeicoesMultiplas(utilizadorID));
        }


        [System.Web.Http.HttpGet]
        public List<InovarRefeicoes.ApiRefeicao> EntreDatas(DateTime inicio, DateTime fim, long utilizadorID)
        {
            return InovarRefeicoes.EntreDatas(inicio,fim,utilizadorID);
        }


        [System.Web.Http.HttpGet]
        public Result<string> EmentaUrl()
        {
            // The fixed menu URL is returned only when DOLicenca.IsPRINEBEX is true; otherwise the
            // result is still Ok, but with an empty string.
            if (DOLicenca.IsPRINEBEX())
                return Result.NewOk("https://canteen-menus.example/ementas");
            else
                return Result.NewOk("");
        }


        [System.Web.Http.HttpGet]
        public ApiEmenta Ementa(DateTime data,
                                      long utilizadorID, long periodoID, long produtoID,
                                      [ParameterValidation(FilterTypes.ID)]long refeitorioID)
        {
            // With SIGA integration active, an empty ApiEmenta is returned before any database
            // access.
            if (App.Parametros.Integracao.IntegracaoSIGAActiva)
                return new ApiEmenta();

            // Passing the same date as start and end limits the agendas to that single day; the
            // null and 0 arguments are passed as they stand.
            List<AgendasETotais> agendas = RefeicoesHelper.EntreDatas(data.Date, data.Date, utilizadorID, null, 0);
            // The agenda must match the period, the product, and have the requested refeitorio
            // among its Refeitorios; if several match, the first one wins.
            InfoAgenda agenda = agendas.SelectMany(p => p.Agendas)
                                       .FirstOrDefault(p => p.Refeitorios.Any(r => r.ID == refeitorioID)
                                                         && p.Produto.ID == produtoID
                                                         && p.Periodo.ID == periodoID);
            // No matching agenda gives an empty ApiEmenta rather than an error.
            if (agenda == null)
                return new ApiEmenta();
            DORefeicaoAgenda DOagenda = App.DB2.FindByKey<DORefeicaoAgenda>(agenda.ID, true);
            var RegraID = DOagenda.refRefeicaoRegra;
            DORefeicaoRegra regra = App.DB2.FindByKey<DORefeicaoRegra>(RegraID);

            // CancelarHora and CancelarDias must be set on the rule, because .Value throws on a
            // null nullable.
            string hora = regra.CancelarHora.Value.ToString("HH:mm");
            // The cancel deadline day is the agenda start minus CancelarDias; for example, a start
            // on day D with CancelarDias 2 gives day D minus 2, formatted dd/MM/yyyy.
            string dia = DOagenda.Inicio.Value.AddDays(-regra.CancelarDias.Value).ToString("dd/MM/yyyy");
            string nota = "Pode cancelar esta refeição até as " + hora + " do dia " + dia;

            ApiEmenta myApiEmenta = new ApiEmenta()
            {
                ID = agenda.ID,
                Preco = agenda.Preco,
                NotaDesmarcarRefeicao = nota
            };

            // Simple meals read fixed dish fields from the agenda, and complex meals assemble them
            // from menu components; any other type returns the menu with only ID, price and note
            // set.
            if (App.Parametros.Gerais.TipoDeRefeicoes == SIGEBusiness.Enums.TipoRefeicoes.Simples)
            {
                myApiEmenta.Prato1 = DOagenda.GetPrato1();
                myApiEmenta.Prato2 = DOagenda.GetPrato2();
                myApiEmenta.Sobremesa = DOagenda.GetSobremesa();
                myApiEmenta.Sopa = DOagenda.GetSopa();
                myApiEmenta.Outro = DOagenda.GetOutros();
            }
            else if (App.Parametros.Gerais.TipoDeRefeicoes == SIGEBusiness.Enums.TipoRefeicoes.Complexas)
            {

                // Loads every menu component whose menu agenda points at this meal agenda, joined
                // through the menu agenda and the menu.
                List<DOMenuAgendaComponente> agendaComponente = App.DB2.Query<DOMenuAgendaComponente>()
                            .InnerJoin<DOMenuAgenda>("tblMenuAgenda.ID = tblMenuAgendaComponente.refMenuAgenda", "", true, true)
                            .InnerJoin<DOMenu>("tblMenuAgenda.refMenu = tblMenu.ID", "", true, true)
                            .Where("tblMenuAgenda.refRefeicaoAgenda = @RefeicaoAgenda")
                            .Parameters(new { RefeicaoAgenda = agenda.ID })
                            .ToList();
                foreach (DOMenuAgendaComponente componente in agendaComponente)
                {
                    switch (componente.Tipo)
                    {
                        case MenuComponenteTipos.Prato:
                            // Components of the same kind are joined with " | "; for example,
                            // dishes A then B give "A | B". The field starts empty, so the first
                            // name gets no separator. In this branch Prato2 is never filled.
                            myApiEmenta.Prato1 += (string.IsNullOrEmpty(myApiEmenta.Prato1) ? "" : " | ") + componente.NomeProduto;
                            break;
                        case MenuComponenteTipos.Sopa:
                            myApiEmenta.Sopa += (string.IsNullOrEmpty(myApiEmenta.Sopa) ? "" : " | ") + componente.NomeProduto;
                            break;
                        case MenuComponenteTipos.Outro:
                            myApiEmenta.Outro += (string.IsNullOrEmpty(myApiEmenta.Outro) ? "" : " | ") + componente.NomeProduto;
                            break;
                        case MenuComponenteTipos.Sobremesa:
                            myApiEmenta.Sobremesa += (string.IsNullOrEmpty(myApiEmenta.Sobremesa) ? "" : " | ") + componente.NomeProduto;
                            break;
                        // Component types not listed here are left out of the menu.
                        default:
                            break;
                    }
                }
            }

            return myApiEmenta;
        }



        [System.Web.Http.HttpPost]
        public Result Marcar(long utilizadorID, [System.Web.Http.FromBody]List<RefeicoesInfo> items)
        {
            return InovarRefeicoes.Marcar(utilizadorID, items);
        }

        [System.Web.Http.HttpGet]
        public string GetUrlSIGA(long utilizadorID)
        {
            return SIGALogin.GetLinkRefeicoes(DOUtilizador.GetById(utilizadorID));
        }

        [System.Web.Http.HttpGet]
        public Result<string> GetUrlSIGAEmenta(long utilizadorID)
        {
            return SIGALogin.GetLinkEmenta(utilizadorID);
        }

        [System.Web.Http.HttpGet]
        public Result<List<ModoPagamento>> GetModoPagamento()
        {
            var items = new List<ModoPagamento>();
            // With cash sales off, the list is empty. Otherwise MBWAY is always offered, and
            // Faturacao adds ContaCartao, so that mode yields two entries.
            if (App.Parametros.Refeitorio.RefeicaoVendaDinheiro == RefeicaoVendaDinheiro.No)
            {
                return Result.NewOk(items);
            }

            items.Add(ModoPagamento.MBWAY);

            if (App.Parametros.Refeitorio.RefeicaoVendaDinheiro == RefeicaoVendaDinheiro.Faturacao)
            {
                items.Add(ModoPagamento.ContaCartao);
            }

            return Result.NewOk(items);
        }


        [System.Web.Http.HttpPost]
        public async Task<Result<ApiPagamentoResposta>> Comprar(long utilizadorID, [System.Web.Http.FromBody] List<RefeicoesInfo> items, ModoPagamento modoPagamento, string telemovel = "")
        {

            // compre via cartao
            if (modoPagamento == ModoPagamento.ContaCartao)
            {
                // Card-account purchases go straight to a booking with no payment reference, so
                // the success response carries empty payment fields.
                var marcacao = InovarRefeicoes.Marcar(utilizadorID, items);
                if (!marcacao.Ok)
                {
                    // A failed booking passes its message through unchanged as an error result.
                    return Result.Error<ApiPagamentoResposta>(marcacao.Message);
                }

                return Result.NewOk(new ApiPagamentoResposta());
            }

            // compre via referencia ou mbway
            var result = await InovarRefeicoes.Comprar(utilizadorID, items, (int)modoPagamento, telemovel);
            // Any other mode is passed to InovarRefeicoes.Comprar as its integer value, together
            // with the phone number, which defaults to empty.
            if (!result.Ok)
            {
                return Result.Error<ApiPagamentoResposta>(result.Message);
            }

            // Value may be null even on success, hence the null-conditional reads below.
            var pagamentoResposta = result.Value;
            var resposta = new ApiPagamentoResposta
            {
                Entidade = pagamentoResposta?.Entidade,
                Referencia = pagamentoResposta?.Referencia,
            };

            // A missing amount becomes zero. "C" formats it as currency in the current thread
            // culture.
            resposta.Valor = (pagamentoResposta?.Valor ?? decimal.Zero).ToString("C");

            return Result.NewOk(resposta);
        }

        [System.Web.Http.HttpGet]
        public Result<bool> PermiteTrocarPrato()
        {
            if (App.Parametros.Web.WebPermiteMudarPrato)
                return Result.NewOk(true);
            else
                return Result.NewOk(false);
        }

        [System.Web.Http.HttpGet]
        public Result<List<lvAgendaMarcacao>> GetPratosDia(long periodoID,
                                    [ParameterValidation(FilterTypes.ID)]long refeitorioID,
                                    DateTime targetDate)
        {
            // An agenda matches the refeitorio either directly or through a row in the link table.
            // The left join keeps agendas that have no link rows. targetDate must fall within
            // Inicio and Fim, both inclusive.
            var lista = App.DB2.Query<DORefeicaoAgenda>()
                .InnerJoin<DOProduto>("tblRefeicaoAgenda.refProduto = tblProduto.ProdutoID", "", true, true)
                .LeftJoin<DORefeicaoAgendaRefeitorio>("tblRefeicaoAgendaRefeitorio.refRefeicaoAgenda =tblRefeicaoAgenda.ID", "", true, true)
                .Where("(tblRefeicaoAgenda.refRefeitorio = @refeitorioID OR tblRefeicaoAgendaRefeitorio.refRefeitorio= @refeitorioID) " +
                        "AND refPeriodo = @periodoID AND Inicio <= @targetDate AND Fim >= @targetDate")
                .Parameters(new { refeitorioID, periodoID, targetDate })
                .Columns("tblProduto.Descricao, tblRefeicaoAgenda.ID, tblRefeicaoAgenda.refProduto")
                .ToList<lvAgendaMarcacao>();

            return Result.NewOk(lista);
        }

        [System.Web.Http.HttpPost]
        public Result ModificarPrato(long utilizadorID, DateTime data, long periodoID,
                                [ParameterValidation(FilterTypes.ID)]long refeitorioID,
                                long produtoID, int quantidade, long produtoNovoID)
        {
            // The period and new product are looked up here only to pass their display names on,
            // alongside their IDs.
            string nomePeriodo = App.DB2.FindByKey<DOProdPeriodo>(periodoID, true).Nome;
            string produtoNovo = App.DB2.FindByKey<DOProduto>(produtoNovoID, true).Descricao;
            // The last argument is read from the accounting settings and passed on unchanged.
            return RefeicoesHelper.AlterarMarcacao(data, periodoID, nomePeriodo, refeitorioID, produtoID, quantidade, produtoNovoID, produtoNovo, utilizadorID, App.Parametros.Contabilidade.UsaAnulacaoEmContaUtilizador);
        }


    }

    

}
