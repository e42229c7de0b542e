using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Business.Logica.Documentos.Faturacao;
using SIGE.Business.Logica.Refeicoes;

namespace SIGEQuiosque.Controllers
{
    /// <summary>
    /// The kiosk's operations (its page's Handle* call them): the register's state, balance and close; the sale by card and the
    /// meals' booking over the basket (DocOperations.Venda on the chosen account), their cancelling; the direct sale's
    /// invoice; a card associated to the user; the user's attendance at the workstation's point.
    /// </summary>
    public partial class QuiosqueController
    {
        /// <summary>Whether the workstation's register (the setting PlanoCaixa) is open.</summary>
        public ActionResult IsCaixaAberta()
        {
            var plano = App.Parametros.Contabilidade.PlanoCaixa;
            return Json(plano != null && DOFechoCaixa.CheckCaixaAberta(plano), JsonRequestBehavior.AllowGet);
        }

        /// <summary>The register's name and balance (its open period's).</summary>
        public ActionResult GetSaldoCaixa()
        {
            var plano = App.Parametros.Contabilidade.PlanoCaixa;
            if (plano == null)
                return Json(Result.Error("Plano de caixa não configurado"), JsonRequestBehavior.AllowGet);
            var caixa = DOFechoCaixa.GetCaixaAberta(plano);
            if (caixa == null)
                return Json(Result.Error("A caixa não está aberta"), JsonRequestBehavior.AllowGet);
            return Json(Result.NewOk(new { plano.Nome, Codigo = plano.ID, Saldo = caixa.Saldo(App.DB2.Now) }), JsonRequestBehavior.AllowGet);
        }

        /// <summary>Closes the register's open period; its ID (to print) and total.</summary>
        [HttpPost]
        public ActionResult FecharCaixa()
        {
            var fecho = DOFechoCaixa.FecharCaixa();
            return Json(fecho.Ok ? Result.NewOk(new { fecho.Value.ID, Total = fecho.Value.ValorFecho }) : (Result)fecho);
        }

        /// <summary>The basket's lines, as the page sends them (JSON).</summary>
        private static List<ItemVendaIV> Itens(string items)
        {
            return string.IsNullOrEmpty(items) ? new List<ItemVendaIV>() : Newtonsoft.Json.JsonConvert.DeserializeObject<List<ItemVendaIV>>(items);
        }

        private static DOUtilizadorConta Conta(long userId, long contaId)
        {
            return App.DB2.Query<DOUtilizadorConta>().Where("ContaUtilizadorID = @Conta and refUtilizador = @Utilizador")
                .Parameters(new { Conta = contaId, Utilizador = userId }).FirstOrDefault();
        }

        /// <summary>The basket's products sold to the user, paid from its account.</summary>
        [HttpPost]
        public ActionResult VendaComCartao(long userId, long contaId, string items)
        {
            if (!App.CheckSecurity("VendasComCartao"))
                return Json(Result.Error(CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao));
            var venda = DocOperations.Venda(Conta(userId, contaId), Itens(items));
            return Json(venda.Ok ? Result.NewOk(venda.Value.ID) : (Result)venda);
        }

        /// <summary>The basket's meals booked for the user (each line's day, period and canteen: the sale books them) and paid from its account.</summary>
        [HttpPost]
        public ActionResult MarcarRefeicoes(long userId, long contaId, string items)
        {
            if (!App.CheckSecurity("VendasComCartao"))
                return Json(Result.Error(CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao));
            var venda = DocOperations.Venda(Conta(userId, contaId), Itens(items).Where(i => i.refInfo != null).ToList());
            return Json(venda.Ok ? Result.NewOk(venda.Value.ID) : (Result)venda);
        }

        /// <summary>The next two weeks' days with their meal schedules (periods, products, prices, canteens) and the user's bookings.</summary>
        public ActionResult GetDiasRefeicoes([Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request, long userId)
        {
            var dias = RefeicoesHelper.EntreDatas(DateTime.Today, DateTime.Today.AddDays(13), userId, null, 14).Where(d => d.Agendas.Any());
            return Json(Kendo.Mvc.Extensions.QueryableExtensions.ToDataSourceResult(dias, request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>The user's booked meals (not yet eaten) cancelled; their cost back to its account (UsaAnulacaoEmContaUtilizador).</summary>
        [HttpPost]
        public ActionResult AnularRefeicoes(long userId, long[] ids)
        {
            if (!App.CheckSecurity("AnularRefeicoes"))
                return Json(Result.Error(CalteviaResources.Strings.NaoTemPermissoesParaEfectuarEstaOperacao));
            var refeicoes = App.DB2.Query<DORefeicao>().Where("refUtilizador = @Utilizador and DataRefeicao >= current_date and RefeicoesMarcadas > RefeicoesConsumidas")
                .Parameters(new { Utilizador = userId }).In("ID", ids ?? new long[0]).ToList();
            if (refeicoes.Count == 0)
                return Json(Result.Error("Sem refeições para desmarcar"));
            using (var scope = App.DB2.GetTransationScope())
            {
                var valor = refeicoes.Sum(r => (r.RefeicoesMarcadas - r.RefeicoesConsumidas) * r.CustoRefeicao);
                foreach (var r in refeicoes)
                    App.DB2.UpdateProperties<DORefeicao>(new { RefeicoesMarcadas = r.RefeicoesConsumidas }, r.ID);
                if (App.Parametros.Contabilidade.UsaAnulacaoEmContaUtilizador)
                {
                    var anulacao = DocOperations.AnulacaoRefeicoes(DOUtilizadorConta.GetByUserAndTipo(userId, UtilizadorContaTipos.Normal), valor, refeicoes.Count + " refeição(ões)");
                    if (!anulacao.Ok) return Json((Result)anulacao);
                }
                scope.Complete();
            }
            return Json(Result.NewOk(refeicoes.Count));
        }

        /// <summary>The direct sale's invoice: the basket to the taxpayer (found by its tax number, else added), paid in cash into the
        /// open register (the money session the readers closed).</summary>
        [HttpPost]
        public ActionResult FinalizarVendaDireta(string nome, string morada, string localidade, string codigoPostal, string nif, string items)
        {
            var terceiro = (string.IsNullOrWhiteSpace(nif) ? null : DOTerceiro.GetClienteByNIF(nif))
                           ?? DOTerceiro.CriarCliente(string.IsNullOrWhiteSpace(nome) ? "Consumidor final" : nome, nif, morada, codigoPostal, localidade);
            if (terceiro == null)
                return Json(Result.Error(MioResources.Strings.ErroInserirTerceiro));
            var venda = DocOperations.Venda(terceiro, Itens(items));
            if (!venda.Ok) return Json((Result)venda);
            var plano = App.Parametros.Contabilidade.PlanoCaixa;
            var caixa = plano == null ? null : DOFechoCaixa.GetCaixaAberta(plano);
            var numerario = DOModoPagamento.GetFirstModoPagamentoNumerario();
            App.DB2.UpdateProperties<DODocumento>(new { refModoPagamento = numerario, refFechoCaixa = caixa == null ? (long?)null : caixa.ID }, venda.Value.ID);
            var pagamento = caixa == null ? null : DocOperations.Pagamento(venda.Value, new LinhaTesouraria { refPlano = plano.ID, refModoPagamento = numerario, Valor = venda.Value.Total.GetValueOrDefault() });
            if (pagamento != null && !pagamento.Ok) return Json(Result.Error(pagamento.Message));
            return Json(Result.NewOk(venda.Value.ID));
        }

        /// <summary>The card of the serial the reader read becomes the user's (a new card, numbered after the last, when the serial is unknown:
        /// the kiosk's sign-in finds cards by number).</summary>
        [HttpPost]
        public ActionResult AssociarCartao(long userId, string serial)
        {
            if (string.IsNullOrWhiteSpace(serial) || DOUtilizador.GetById(userId) == null)
                return Json(Result.Error("Cartão inválido"));
            var cartao = DOCartao.GetBySerial(serial);
            if (cartao != null && cartao.refUtilizador.HasValue && cartao.refUtilizador != userId)
                return Json(Result.Error("O cartão já está associado a outro utilizador"));
            if (cartao == null)
                return Json(App.DB2.Insert(new DOCartao { refUtilizador = userId, Serial = serial, Estado = CartaoEstados.Activo,
                                                          CardNumber = App.DB2.Query<DOCartao>().Columns("coalesce(max(CardNumber), 0) + 1").Scalar<long>() }));
            return Json(App.DB2.UpdateProperties<DOCartao>(new { refUtilizador = (long?)userId, Estado = (CartaoEstados?)CartaoEstados.Activo }, cartao.ID));
        }

        /// <summary>The user's entry or exit recorded at the workstation's attendance point (the workstation's setting RegistaAssiduidadePonto).</summary>
        [HttpPost]
        public ActionResult RegistoAssiduidade(long userId, AcessoTipos tipo)
        {
            var parametro = App.DB2.Query<DOConfigParam>().Where("Chave = 'RegistaAssiduidadePonto' and refPosto = @Posto")
                .Parameters(new { Posto = App.PostoID }).FirstOrDefault();
            var ponto = parametro == null ? null : App.DB2.FindByKey<DOAcessoPonto>(long.Parse(parametro.Valor));
            if (ponto == null)
                return Json(Result.Error("Sem ponto de acesso configurado"));
            var utilizador = DOUtilizador.GetById(userId);
            if (utilizador == null)
                return Json(Result.Error(MioResources.Strings.Utilizador_nao_encontrado));
            var cartao = utilizador.CartaoAtivo;
            return Json(App.DB2.Insert(new DOUtilizadorAcesso
            {
                refUtilizador = userId, Data = App.DB2.Now, Hora = App.DB2.Now, InOut = tipo, TipoAcesso = (AccessValidation)0, Manual = false,
                refPontoAcesso = ponto.ID, refLocal = ponto.refAcessoLocal, refCartao = cartao == null ? (long?)null : cartao.ID, Motivo = "Quiosque"
            }));
        }
    }
}
