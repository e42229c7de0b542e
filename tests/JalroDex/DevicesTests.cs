/*
 * Drives the device-facing endpoints of the users' portal end to end. A screen workstation
 * connected to the hub receives access events posted as if by another server. A vending machine
 * picks up, and confirms, a session that the mobile app asked for. The workstation and machine get
 * random names and identifiers, so repeated runs do not clash.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Tests.Portal;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    /// <summary>The users' portal's device events: another SIGE server's accesses and a vending machine's sessions.</summary>
    public partial class JalroDexTests
    {
        [Fact]
        public void AnotherServersAccessesReachTheScreensAndAVendingMachineStartsTheSessionTheAppAsked()
        {
            DOUtilizador aluno;
            Aluno("4242", out aluno);
            var porta = Ponto("Porta SIGE3");
            // A random eight-character suffix keeps the workstation name unique; the hub client
            // connects under this name.
            var posto = new DOPosto { Nome = "ecra" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            Assert.True(App.DB2.Insert(posto).Ok);
            // The same point is configured twice for this workstation, once as a local and once as
            // a canteen, so the screen should receive both kinds of events.
            Assert.True(App.DB2.Insert(new DOConfigPorteiroPostoLocal { refPosto = posto.ID, refLocal = porta.ID }).Ok);
            Assert.True(App.DB2.Insert(new DOConfigPorteiroPostoLocal { refPosto = posto.ID, refRefeitorio = porta.ID }).Ok);
            using (var ecra = new HubClient(_site.BackOffice.Serve(), "browser", hostname: posto.Nome))
            {
                ecra.Call<JObject>("JoinGroupsPontosAcesso");
                ecra.Call<JObject>("JoinGroupsRefeitorios", 1, 1);
                Thread.Sleep(1000); // (these joins do not wait for the groups' change)
                Assert.Equal("true", _site.Post("/SIGE3/NewAccess", "UtilizadorID=" + aluno.ID + "&AcessoPontoID=" + porta.ID + "&Tipo=Entrada&Result=1").Body);
                // Waits for a NewAcess event for this pupil that carries an access point name;
                // other screens' or tests' events are skipped by the predicate.
                var acesso = ecra.WaitFor("NewAcess", a => (long)a[0]["userId"] == aluno.ID && a[0]["accessPoint"] != null)[0];
                Assert.True((bool)acesso["granted"]);
                Assert.Equal("Porta SIGE3", (string)acesso["accessPoint"]);
                // Result=0 on the canteen endpoint is expected to reach the screen with the reason
                // text asserted next.
                Assert.Equal("true", _site.Post("/SIGE3/NewAccessRefeitorio", "UtilizadorID=" + aluno.ID + "&RefeitorioID=" + porta.ID + "&Result=0").Body);
                Assert.Equal("Sem refeição", (string)ecra.WaitFor("NewAcess", a => (string)a[0]["reason"] == "Sem refeição")[0]["reason"]);
            }

            var maquina = new DOVending { Nome = "Máquina", Identificador = "VEND-" + Guid.NewGuid().ToString("N") };
            Assert.True(App.DB2.Insert(maquina).Ok);
            // The app's request runs on its own task, so the machine's side below can be driven
            // while it is pending; its result is read only at the end.
            var app = Task.Run(() => MagicTests.Api(_site, "Sistema/IniciarSessao?chavePosto=" + MagicTests.QRCode(QRCodeTipos.Carregamento, maquina.Identificador) + "&utilizadorID=" + aluno.ID,
                                                    MagicTests.Token(aluno.ID), ""));
            // The machine asks for pending sessions by its ID and must receive the one for this
            // pupil, with a guid to confirm.
            var sessao = Json(_site.Get("/SIGE3/IniciarSessaoVending?vendingID=" + maquina.ID));
            Assert.True((bool)sessao["Ok"], sessao.ToString());
            Assert.Equal(aluno.ID, (long)sessao["Value"]["UtilizadorID"]);
            // Confirming with that guid is what lets the app's pending request finish with Ok.
            _site.Get("/SIGE3/ConfirmaIniciarSessaoVending?guid=" + sessao["Value"]["Guid"]);
            Assert.True((bool)Json(app.Result)["Ok"], app.Result.ToString());
        }
    }
}
