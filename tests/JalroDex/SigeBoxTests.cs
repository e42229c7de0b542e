/*
 * Checks SIGE Box in the portal. A pupil with an escalão and 10 in its normal account sees today's
 * box with its configured price and quantity. A reservation above the quantity left is refused.
 * Reserving one is charged to the account and taken off the box's quantity. The reservations list,
 * the confirmation partial and the index page are also checked.
 */
using System;
using System.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Documentos.Bases;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    public partial class JalroDexTests
    {
        [Fact]
        public void TodaysBoxMenusAreReservedWithinTheirQuantityAndSoldToTheAccount()
        {
            DOUtilizador aluno;
            var cookie = Aluno("3737", out aluno);
            var escalao = new DOEscaloes { Nome = "Escalão C" };
            Assert.True(App.DB2.Insert(escalao).Ok);
            // The escalão is set by a direct update of the user's row.
            App.DB2.Execute("update tblUtilizador set refEscalao = @Escalao where UtilizadorID = @ID", new { Escalao = escalao.ID, aluno.ID });
            // Inserts a current establishment only when there is none.
            if (DOEstablecimento.GetAtual() == null) Assert.True(App.DB2.Insert(new DOEstablecimento { Nome = "Escola", Atual = true }).Ok);
            Assert.True(DocOperations.Carregamento(10m, aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value).Ok);
            var periodo = new DOProdPeriodo { Nome = "Box " + aluno.ID };
            var produto = new DOProduto { Descricao = "Box do dia " + aluno.ID, Tipo = 2 };
            Assert.True(App.DB2.Insert(periodo).Ok && App.DB2.Insert(produto).Ok);
            Assert.True(App.DB2.Insert(new DORefeicaoAgenda { refPeriodo = periodo.ID, refProduto = produto.ID, Inicio = DateTime.Today, Fim = DateTime.Today }).Ok);
            // The ordering window runs from midnight to 23:59:59, so the test's time of day always
            // falls inside it; the box price is 3.
            Assert.True(App.DB2.Insert(new DOBoxConfiguracao { refPeriodo = periodo.ID, HoraInicioEncomenda = TimeSpan.Zero, HoraFimEncomenda = new TimeSpan(23, 59, 59), Preco = 3m,
                                                                 HoraInicioLevantamento = new TimeSpan(12, 0, 0), HoraFimLevantamento = new TimeSpan(14, 0, 0) }).Ok);
            var box = new DOBox { Data = DateTime.Today, refPeriodo = periodo.ID, refProduto = produto.ID, Quantidade = 3 };
            Assert.True(App.DB2.Insert(box).Ok);

            var oferta = Rows(_site.Get("/SigeBoxes/Detalhesbox", cookie: cookie)).Single(b => (long)b["BoxID"] == box.ID);
            Assert.Equal(3, (int)oferta["Quantidade"]);
            Assert.Equal(3m, (decimal)oferta["preco"]);
            // Four is more than the three in the box, so the reservation is refused with this
            // message.
            Assert.Equal("Quantidade de reserva inválida.", (string)Json(_site.Post("/SigeBoxes/SaveReservas", "refBox=" + box.ID + "&Reservas=4", cookie: cookie))["Message"]);
            Assert.True((bool)Json(_site.Post("/SigeBoxes/SaveReservas", "refBox=" + box.ID + "&Reservas=1", cookie: cookie))["Ok"]);
            // The 10 loaded minus the box price of 3 leaves 7.
            Assert.Equal(7m, aluno.GetSaldoNormal());
            // The box now offers 3 - 1 = 2.
            Assert.Equal(2, (int)Rows(_site.Get("/SigeBoxes/Detalhesbox", cookie: cookie)).Single(b => (long)b["BoxID"] == box.ID)["Quantidade"]);
            Assert.Equal(1, (int)Rows(_site.Get("/SigeBoxes/GetReservasPorUtilizador", cookie: cookie)).Single()["Quantidade"]);
            Assert.Contains("sg-grid-sigebox-reservations", _site.Get("/SigeBoxes/showReservasPorUtilizador", ajax: true, cookie: cookie).Body);
            Assert.Contains(produto.Descricao, _site.Get("/SigeBoxes/ConfCSigeBox?boxid=" + box.ID + "&nomeAgenda=" + Uri.EscapeDataString(produto.Descricao)
                                                         + "&horaInicio=12:00&horaFim=14:00&quantidade=1&custo=3&refeitorio=Cantina", ajax: true, cookie: cookie).Body);
            Assert.Equal(200, _site.Get("/SigeBoxes/Index", cookie: cookie).Status);
        }
    }
}
