/*
 * Checks TakeAway in the portal. With the menu setting on, a pupil orders two of tomorrow's
 * sandwiches, paid from its normal account. The order is printed as a text ticket on the server's
 * printer, which a hub client listens for. Serving is checked next. By card, with only tomorrow's
 * order, the refectory log marks the access invalid. An order inserted for today is served when
 * looked up by the pupil's process number.
 */
using System;
using System.Linq;
using QuabeLor.Core.Utils;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Tests.Portal;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    public partial class JalroDexTests
    {
        [Fact]
        public void TakeAwayOrdersTheDaysMenuToTheAccountPrintedAndServesTodaysOrdersByCard()
        {
            DOUtilizador aluno;
            var card = Utilizador("5353", out aluno);
            // The card number is kept because serving by card below needs it.
            var cookie = PortalCookie(Login(card, "5353"));
            Assert.True(DocOperations.Carregamento(10m, aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value).Ok);
            var amanha = DateTime.Today.AddDays(1);
            var sandes = new DOProduto { Descricao = "Sandes " + aluno.ID, Tipo = 2, PrecoBase = 1.5m };
            var periodo = new DOProdPeriodo { Nome = "Lanche" };
            Assert.True(App.DB2.Insert(sandes).Ok && App.DB2.Insert(periodo).Ok);
            Assert.True(App.DB2.Insert(new DORefeicaoAgenda { refProduto = sandes.ID, refPeriodo = periodo.ID, Inicio = amanha, Fim = amanha, Preco = 1.5m }).Ok);

            Assert.Contains("Location: /Home/Index", _site.Get("/TakeAway/Index", cookie: cookie).Headers);
            Parametro("WebMenuTakeAway", true);
            try
            {
                var menu = Rows(_site.Get("/TakeAway/MenuProductsList_Read?date=" + amanha.ToString("yyyyMMdd"), cookie: cookie)).Single(p => (long)p["ID"] == sandes.ID);
                // The price is read from the menu answer, and the balance check below uses it.
                var preco = (decimal)menu["PricePerUnit"];
                // A hub client in the back office's HardwareInterface hub, named as a server
                // machine, plays the printer that receives the ticket.
                using (var impressora = new HubClient(_site.BackOffice.Serve(), "HardwareInterface", machineName: "servidor"))
                {
                    impressora.Call("JoinGroupHardwareService", SystemUtils.GetHostName().ToLowerInvariant(), 0); // (a portal user is at no workstation: the server's printer)
                    var cesto = "cart[0].ID=" + sandes.ID + "&cart[0].Quantity=2&date=";
                    Assert.False((bool)Json(_site.Post("/TakeAway/_POST_MarcarRefeicoes", cesto + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), cookie: cookie))["Ok"]);
                    Assert.True((bool)Json(_site.Post("/TakeAway/_POST_MarcarRefeicoes", cesto + amanha.ToString("yyyy-MM-dd"), cookie: cookie))["Ok"]);
                    // Waits for a PrintTextTicket call whose third argument has the line with the
                    // quantity 2 and the sandwich's name.
                    Assert.NotNull(impressora.WaitFor("PrintTextTicket", a => ((string)a[2]).Contains("2 x " + sandes.Descricao)));
                }
                // Two sandwiches at the price read come off the 10 loaded.
                Assert.Equal(10m - 2 * preco, aluno.GetSaldoNormal());
                Assert.Contains(sandes.Descricao, _site.Get("/TakeAway/GetCartTableByDate?date=" + amanha.ToString("yyyy-MM-dd"), ajax: true, cookie: cookie).Body);

                Assert.True((bool)Json(_site.Post("/TakeAway/ConsumirPorCartao", "cartao=" + card, cookie: cookie))["Ok"]);
                // The pupil's only order is tomorrow's, so serving by card records an invalid
                // refectory access.
                Assert.False(App.DB2.Query<DOlogAcessoRefeitorio>().Where("refutilizador = @ID").Parameters(new { aluno.ID }).Single().AcessoValido);
                var hoje = new DOTakeawayEncomendas { refUtilizador = aluno.ID, refProduto = sandes.ID, Descricao = sandes.Descricao, Quantidade = 1, Data = DateTime.Today, Estado = TakeawayEncomendasEstados.Encomendado };
                Assert.True(App.DB2.Insert(hoje).Ok);
                // A random process number is written to the pupil's row so that the search below
                // finds this pupil.
                var processo = Numbers.Next(100000, int.MaxValue);
                App.DB2.Execute("update tblUtilizador set Processo = @Processo where UtilizadorID = @ID", new { Processo = processo, aluno.ID });
                Assert.True((bool)Json(_site.Post("/TakeAway/PesquisarPorProcesso", "processo=" + processo, cookie: cookie))["Ok"]);
                // Looking the pupil up by process number serves today's order.
                Assert.Equal(TakeawayEncomendasEstados.Servido, App.DB2.FindByKey<DOTakeawayEncomendas>(hoje.ID).Estado);
                Assert.Equal(200, _site.Get("/TakeAway/Index", cookie: cookie).Status);
            }
            finally { Parametro("WebMenuTakeAway", false); }
        }
    }
}
