/*
 * Drives the kiosk end to end against the users' portal's host. It seeds a pupil's Wednesday
 * lesson in a room and next Monday's weekly menu, with a dish the pupil has already booked. It
 * then signs the pupil in at the kiosk with card and PIN. Every later request sends the kiosk's
 * cookie joined with the session cookie from that sign-in, so the timetable, TakeAway and
 * menu-meal actions all answer for the signed-in pupil. Each setting switched on is switched back
 * off in a finally, because the rows written stay in the shared database.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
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
        /// <summary>The kiosk (SIGEQuiosque) in the users' portal's host, which carries the timetable's, the weekly menu's and
        /// TakeAway's actions: the user signed in at the kiosk reads its own and orders.</summary>
        [Fact]
        public void TheKiosksUserReadsItsTimetableAndWeeklyMenuAndOrdersTakeAwayInTheUsersPortalsHost()
        {
            var ano = AnoActivo();
            // Gives the active year a span of six months either side of today when it has none, so
            // that today and next Monday both fall inside it.
            if (ano.Inicio == null || ano.Fim == null)
                App.DB2.UpdateProperties<DOAnoLectivo>(new { Inicio = DateTime.Today.AddMonths(-6), Fim = DateTime.Today.AddMonths(6) }, ano.ID);
            // the operator's sign-in is the back office's page (its AccountController's own view, beside the portal's Account/Login)
            Assert.Contains("<form action=\"/Apps/Account/Login", _site.Get("/Apps/Account/Login").Body);
            // The kiosk's cookie is the base of every later request; the pupil's session cookie is
            // only appended to it.
            var q = QuiosqueTests.NovoQuiosque(_site);
            long card;
            var aluno = QuiosqueTests.Aluno("2468", out card);
            // The pupil's ID in the names keeps these rows apart from rows that other tests leave
            // in the same database.
            var disciplina = new DODisciplina { Nome = "Ciências " + aluno.ID };
            Assert.True(App.DB2.Insert(disciplina).Ok);
            var aula = new DOHorario { refUtilizador = aluno.ID, refDisciplina = disciplina.ID, DiaDaSemana = DayOfWeek.Wednesday, Inicio = DateTime.Today.AddHours(9), Fim = DateTime.Today.AddHours(10) };
            var sala = new DOSala { Nome = "Sala " + aluno.ID };
            Assert.True(App.DB2.Insert(aula).Ok && App.DB2.Insert(sala).Ok);
            Assert.True(App.DB2.Insert(new DOHorarioSala { refHorario = aula.ID, refSala = sala.ID }).Ok);
            // Next Monday, always one to seven days ahead. The modulo gives the days since Monday
            // (Monday 0, Sunday 6), and seven minus that lands on the following Monday. On a
            // Wednesday, (3 + 6) % 7 = 2 and 7 - 2 = 5 days; on a Monday the result is 7, so it is
            // never today.
            var segunda = DateTime.Today.AddDays(7 - ((int)DateTime.Today.DayOfWeek + 6) % 7);
            var prato = new DOProduto { Descricao = "Prato " + aluno.ID };
            var periodo = new DOProdPeriodo { Nome = "Almoço" };
            Assert.True(App.DB2.Insert(prato).Ok && App.DB2.Insert(periodo).Ok);
            var agenda = new DORefeicaoAgenda { refProduto = prato.ID, refPeriodo = periodo.ID, Inicio = segunda, Fim = segunda, Preco = 2m };
            Assert.True(App.DB2.Insert(agenda).Ok);
            var menu = new DOMenuAgenda { refRefeicaoAgenda = agenda.ID };
            Assert.True(App.DB2.Insert(menu).Ok);
            var componente = new DOMenuAgendaComponente { refMenuAgenda = menu.ID, Tipo = MenuComponenteTipos.Prato, refProduto = prato.ID, NomeProduto = prato.Descricao };
            Assert.True(App.DB2.Insert(componente).Ok);
            // The pupil's booking of that dish on that Monday, through refPrato, is what the menu
            // reading below reports as Selected.
            Assert.True(App.DB2.Insert(new DORefeicao { refUtilizador = aluno.ID, refProduto = prato.ID, DataRefeicao = segunda, RefeicoesMarcadas = 1, refPrato = prato.ID }).Ok);

            var login = _site.Post("/Apps/Quiosque/LoginUtilizador", "cartao=" + card + "&pin=2468", cookie: q.Cookie);
            Assert.Contains("\"UserId\":" + aluno.ID, login.Body);
            // Joins the kiosk's cookie with the session cookie that the sign-in set, because the
            // signed-in pupil is held in that session. With no Set-Cookie header the group is
            // empty and only a trailing separator is added.
            var cookie = q.Cookie + "; " + Regex.Match(login.Headers, "Set-Cookie: (ASP.NET_SessionId=[^;]+)").Groups[1].Value;
            var templates = _site.Get("/Apps/Quiosque/RenderQuiosqueTemplatesFiles", cookie: cookie).Body;
            Assert.Contains("\"read\":\"/Apps/Horario/ReadHorarioUtilizador\"", templates);
            Assert.Contains("casa-menu-meals-main-container", templates);
            // Single requires the one lesson seeded above to be the pupil's only timetable event.
            var evento = Rows(_site.Get("/Apps/Horario/ReadHorarioUtilizador?userId=" + aluno.ID, cookie: cookie)).Single();
            Assert.Equal(disciplina.Nome, (string)evento["Title"]);
            Assert.Equal(sala.Nome, (string)evento["Salas"]);

            Assert.Contains("sg-menu-products-list", templates); // (TakeAway's, the portal's view and its partials)
            // Loads 10 into the pupil's normal account so that the TakeAway order below can be
            // paid from it.
            Assert.True(DocOperations.Carregamento(10m, aluno.GetUtilizadorContaNormal()).Ok);
            Parametro("WebMenuTakeAway", true);
            try
            {
                Assert.Contains(prato.Descricao, _site.Get("/Apps/TakeAway/MenuProductsList_Read?date=" + segunda.ToString("yyyyMMdd"), cookie: cookie).Body);
                // The cart is bound as an indexed list, and this action takes the date as
                // yyyy-MM-dd, while the read above took yyyyMMdd.
                var cesto = "cart[0].ID=" + prato.ID + "&cart[0].Quantity=1&date=" + segunda.ToString("yyyy-MM-dd");
                Assert.True((bool)Json(_site.Post("/Apps/TakeAway/_POST_MarcarRefeicoes", cesto, cookie: cookie))["Ok"]);
                Assert.Single(App.DB2.Query<DOTakeawayEncomendas>().Where("refUtilizador = @ID").Parameters(new { aluno.ID }).ToList());
            }
            finally { Parametro("WebMenuTakeAway", false); }

            // A function rather than a value, so each call reads the menu afresh; the row is
            // picked by the menu component's ID.
            Func<JToken> prato_ = () => JArray.Parse(_site.Get("/Apps/MenuMeals/LoadMenuMeals?targetDate=" + segunda.ToString("yyyy-MM-dd"), cookie: cookie).Body).Single(m => (long)m["ID"] == componente.ID);
            Parametro("WebMenuRefeicoes", true);
            try
            {
                Assert.True((bool)prato_()["Selected"]);
                // Ends the kiosk user's session with the same cookie, after which the next reading
                // no longer finds the pupil's booking selected.
                _site.Post("/Apps/Quiosque/TerminarSessaoUtilizador", "", cookie: cookie);
                Assert.False((bool)prato_()["Selected"]);
            }
            finally { Parametro("WebMenuRefeicoes", false); }
        }
    }
}
