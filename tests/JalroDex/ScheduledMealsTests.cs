/*
 * Checks scheduled meals in the portal. A pupil sees tomorrow's one schedule among the available
 * days, books and cancels it through the sale action, and is refused for yesterday. The purchase
 * action with payment mode 1 and a phone number records one document API row for the pupil but
 * leaves the meal unbooked. Payment mode 9 with no phone is refused.
 */
using System;
using System.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    public partial class JalroDexTests
    {
        [Fact]
        public void TheWeeksSchedulesAreBookedAndCancelledAndAMealPaidByMBWayStaysUnbooked()
        {
            DOUtilizador aluno;
            var cookie = Aluno("2929", out aluno);
            var amanha = DateTime.Today.AddDays(1);
            var periodo = new DOProdPeriodo { Nome = "Almoço " + aluno.ID };
            var produto = new DOProduto { Descricao = "Prato do dia", Tipo = 2 };
            var refeitorio = new DORefeitorio { Nome = "Cantina " + aluno.ID };
            Assert.True(App.DB2.Insert(periodo).Ok && App.DB2.Insert(produto).Ok && App.DB2.Insert(refeitorio).Ok);
            var agenda = new DORefeicaoAgenda { refPeriodo = periodo.ID, refProduto = produto.ID, refRefeitorio = refeitorio.ID, Inicio = amanha, Fim = amanha, Preco = 2m };
            Assert.True(App.DB2.Insert(agenda).Ok);

            var dias = Rows(_site.Get("/ScheduledMeals/GetListaRefeicoesDisponiveis?targetDate=" + amanha.ToString("yyyy-MM-dd") + "&periodoId=" + periodo.ID, cookie: cookie));
            Assert.Equal(agenda.ID, (long)dias.Single(d => (DateTime)d["Data"] == amanha)["Agendas"].Single()["ID"]);

            // Builds a one-item form for a day; accao names the flag, isMarcar or isDesmarcar,
            // that is set to true.
            Func<DateTime, string, string> item = (dia, accao) => "items[0].Data=" + dia.ToString("yyyy-MM-dd") + "&items[0].AgendaID=" + agenda.ID + "&items[0].RefeitorioID=" + refeitorio.ID
                                                                  + "&items[0]." + accao + "=true";
            // The pupil's booked count for tomorrow, or null when no meal row exists;
            // SingleOrDefault fails if there are two rows.
            Func<int?> marcadas = () => DORefeicao.GetRefeicoes(amanha, amanha).Where("refUtilizador = @ID").Parameters(new { aluno.ID }).ToList().Select(r => (int?)r.RefeicoesMarcadas).SingleOrDefault();
            Assert.False((bool)Json(_site.Post("/ScheduledMeals/FinalizarVendaRefeicoes", item(DateTime.Today.AddDays(-1), "isMarcar"), cookie: cookie))["Ok"]);
            Assert.True((bool)Json(_site.Post("/ScheduledMeals/FinalizarVendaRefeicoes", item(amanha, "isMarcar"), cookie: cookie))["Ok"]);
            Assert.Equal(1, marcadas());
            Assert.True((bool)Json(_site.Post("/ScheduledMeals/FinalizarVendaRefeicoes", item(amanha, "isDesmarcar"), cookie: cookie))["Ok"]);
            // Cancelling keeps the meal row and sets its booked count to 0 rather than removing
            // it.
            Assert.Equal(0, marcadas());

            Assert.True((bool)Json(_site.Post("/ScheduledMeals/FinalizarCompraRefeicoes", item(amanha, "isMarcar") + "&modoPagamento=1&telemovel=912345678", cookie: cookie))["Ok"]);
            // Still 0, because the purchase books nothing; what it leaves is the single document
            // API row for the pupil asserted next.
            Assert.Equal(0, marcadas());
            Assert.Equal(200, App.DB2.Query<DODocumentoAPI>().Where("refUtilizador = @ID").Parameters(new { aluno.ID }).Single().Valor);
            Assert.False((bool)Json(_site.Post("/ScheduledMeals/FinalizarCompraRefeicoes", item(amanha, "isMarcar") + "&modoPagamento=9&telemovel=", cookie: cookie))["Ok"]);
            Assert.Contains("sg-scheduled-meals-week", _site.Get("/ScheduledMeals/Index", cookie: cookie).Body);
        }
    }
}
