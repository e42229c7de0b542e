/*
 * Integration tests that drive the portal's top-up and payment endpoints through _site, usually as
 * a student logged in by Aluno's cookie, and check the pages, the stored requests and the
 * student's balance. Each test wraps its work in MagicTests.Parametros with the setting names in
 * Gateways, then calls Gateway() to create a till, a receipt series and the gateway settings the
 * endpoints read. Requests are checked with Pendente, which reads back the newest stored
 * DODocumentoAPI row. Payments are marked through the Pagamentos type before a callback is sent,
 * so each test can show that a callback changes nothing until then and credits only once after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Newtonsoft.Json.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Business.Logica.Documentos.Faturacao;
using SIGE.Tests.Portal;
using Xunit;

namespace SIGE.Tests.JalroDex
{
    /// <summary>The users' portal's top-ups and payments: the gateways' pages, the wallet, the requests, callbacks and SIGE v3's calls.</summary>
    public partial class JalroDexTests
    {
        /// <summary>
        /// Assembly-qualified type name ("Type, Assembly") that _site.Call uses to reach
        /// MarcarPago, NotificacaoCifrada, Assinatura and PedidoReferencia.
        /// </summary>
        const string Pagamentos = "Pagamentos.Servico, Pagamentos";
        /// <summary>
        /// Setting names handed to MagicTests.Parametros by every test; they cover every setting
        /// Gateway() and the tests save through DOConfigParam.SaveParam.
        /// </summary>
        static readonly string[] Gateways = { "CaixaCarregamentoMB", "SerieCarregamentoMB", "CaixaMB", "SIBSEntidade", "MontanteMaximo", "SIBSGatewayEntityId", "APIPagamentoTipos", "WalletBaseUrl", "EasypayCode" };

        /// <summary>The gateways' settings: their entity, maximum amount, tills (top-ups and payments), the top-ups' series, the receipts'
        /// series and a Multibanco payment mode (made once).</summary>
        static DOPlano Gateway()
        {
            // Each call inserts a new till, document type and series, so every test gets its own
            // till and series IDs.
            var caixa = new DOPlano { Nome = "Caixa MB" };
            var tipo = new DOTipoDocumento { Descricao = "Recibo", Tipo = 9 };
            Assert.True(App.DB2.Insert(caixa).Ok && App.DB2.Insert(tipo).Ok);
            var serie = new DOTipoDocumentoSerie { refTipoDocumento = tipo.ID, Activa = true };
            Assert.True(App.DB2.Insert(serie).Ok);
            // The Multibanco payment mode and the till's series configuration are inserted only
            // when none exist yet, so repeated calls reuse the first ones.
            if (DOModoPagamento.GetFirstModoPagamentoMultibanco() == 0)
                Assert.True(App.DB2.Insert(new DOModoPagamento { Descricao = "Multibanco", Tipo = DOModoPagamento.TipoMultibanco }).Ok);
            if (DOTipoDocumentoSeriePostoAplicacao.GetSerie(TiposConfiguracaoSerie.Caixa_Multibanco) == 0)
                Assert.True(App.DB2.Insert(new DOTipoDocumentoSeriePostoAplicacao { Tipo = (int)TiposConfiguracaoSerie.Caixa_Multibanco, refTipoDocumentoSerie = serie.ID }).Ok);
            // Top-ups and payments share the same till ID.
            foreach (var p in new[] { "CaixaCarregamentoMB", "CaixaMB" }) DOConfigParam.SaveParam(p, caixa.ID.ToString());
            DOConfigParam.SaveParam("SerieCarregamentoMB", serie.ID.ToString());
            DOConfigParam.SaveParam("SIBSEntidade", "21098");
            // Maximum amount for a top-up: the tests expect 500 to be refused and 20 or 30 to be
            // accepted.
            DOConfigParam.SaveParam("MontanteMaximo", "200");
            // The same value is the client id that the v3 calls must send in X-IBM-Client-Id.
            DOConfigParam.SaveParam("SIBSGatewayEntityId", "cliente-sibs");
            // The wallet's checkout URLs are expected to start with this base.
            DOConfigParam.SaveParam("WalletBaseUrl", "https://wallet.localhost/");
            return caixa;
        }

        /// <summary>
        /// Fails with the whole response text when the JSON "Ok" flag is false.
        /// </summary>
        static void Ok(Response r)
        {
            Assert.True((bool)Json(r)["Ok"], r.ToString());
        }

        /// <summary>
        /// Checks that the request succeeded, then returns this user's DODocumentoAPI row with the
        /// highest ID and requires it to be "Pending".
        /// </summary>
        DODocumentoAPI Pendente(Response pedido, long utilizadorID)
        {
            Assert.True((bool)Json(pedido)["Ok"], pedido.ToString());
            // Picking the highest ID means it must be called right after each request, before any
            // other row is stored for the user.
            var api = App.DB2.Query<DODocumentoAPI>().Where("refUtilizador = @ID").Parameters(new { ID = utilizadorID }).OrderByDescending("ID").First();
            Assert.Equal("Pending", api.Estado);
            return api;
        }

        [Fact]
        public void EachGatewaysTopUpPagesShowTheirWaysAndTheLastSixDaysPendingReference()
        {
            DOUtilizador aluno;
            var cookie = Aluno("5151", out aluno);
            // Every page is fetched as an ajax GET with the student's cookie, and any status but
            // 200 fails with the full response.
            Func<string, string> pagina = url => { var r = _site.Get(url, ajax: true, cookie: cookie); Assert.True(r.Status == 200, r.ToString()); return r.Body; };
            using (new MagicTests.Parametros(Gateways))
            {
                Gateway();
                Assert.Contains("/Charging/CarregarDPG", pagina("/Charging/Index?tipo=DinamicGateway"));
                Assert.Contains("sg-mb-gerar", pagina("/Charging/Index?tipo=DPGMultibancoGateway"));
                Assert.Contains("/Charging/CarregarDPG", pagina("/SIBS/CarregarMBWay"));
                Assert.Contains("sg-mb-gerar", pagina("/SIBS/CarregarMB"));
                Assert.Contains("/SIBS/CarregarMBWay", pagina("/SIBS/MetodosCarregamento"));
                Assert.Contains("/Charging/CarregarSPG", pagina("/SPG/CarregarMBWay"));
                Assert.Contains("/SPG/CarregarMB", pagina("/SPG/MetodosCarregamento"));
                Assert.Contains("Tipo: 12", pagina("/Charging/CarregarMBWay"));
                Assert.Contains("MB WAY", pagina("/Charging/MBWay"));
                Assert.Contains("987654321", pagina("/Charging/DpgShowMbData?Entidade=21098&Referencia=987654321&Montante=20"));

                // Before any reference is stored, the page must not show the number inserted
                // below.
                Assert.DoesNotContain("123456789", pagina("/SPG/CarregarMB"));
                // Builds a pending reference of the given provider, dated the given number of days
                // ago; Valor 2000 matches a top-up of 20 stored in cents.
                Func<int, int, string, DODocumentoAPI> referencia = (provider, dias, numero) => new DODocumentoAPI
                {
                    Data = DateTime.Now.AddDays(-dias), TransactionID = "tx" + numero, refUtilizador = aluno.ID, Entidade = "21098", Referencia = numero,
                    Estado = "Pending", Provider = provider, Valor = 2000, Tipo = 1
                };
                // Two references of provider 4 (7 and 2 days old) and one of provider 10 (1 day
                // old).
                Assert.True(App.DB2.Insert(referencia(4, 7, "111111111")).Ok && App.DB2.Insert(referencia(4, 2, "123456789")).Ok && App.DB2.Insert(referencia(10, 1, "222222222")).Ok);
                // The page is expected to show the 2-day-old reference and hide the 7-day-old one,
                // which falls outside six days.
                var spg = pagina("/SPG/CarregarMB");
                Assert.Contains("123456789", spg);
                Assert.DoesNotContain("111111111", spg);
                // The provider 10 reference is expected on the other Multibanco page.
                Assert.Contains("222222222", pagina("/Charging/CarregarMB"));
            }
        }

        [Fact]
        public void TheWalletSubscribesTheUserEditsItsDataAndItsStepsAskReferencesRequestsAndCredit()
        {
            DOUtilizador aluno;
            var cookie = Aluno("5252", out aluno);
            // The wallet steps need the user's normal account to exist.
            aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal);
            using (new MagicTests.Parametros(Gateways))
            {
                Gateway();
                var dados = "Nome=Rita+Sousa&Nif=123456789&Morada=Rua+A&CodigoPostal=4700-001&Localidade=Braga&Email=rita%40localhost&Telemovel=912345678";
                // Without accepting the conditions the subscription is refused and no active
                // record is created.
                Assert.False((bool)Json(_site.Post("/ValnotraWallet/Subscribe", dados + "&AceitoCondicoesServico=false", cookie: cookie))["Ok"]);
                Assert.Null(DOReferenciaUtilizador.GetAtivoByUtilizador(aluno.ID));
                Assert.True((bool)Json(_site.Post("/ValnotraWallet/Subscribe", dados + "&AceitoCondicoesServico=true", cookie: cookie))["Ok"]);
                var registo = DOReferenciaUtilizador.GetAtivoByUtilizador(aluno.ID);
                Assert.Equal("Rita Sousa", registo.NomeCliente);
                // After subscribing, the wallet page opens at step 1 with a link to edit the
                // profile.
                var titular = _site.Get("/Charging/Index?tipo=MeoWallet", ajax: true, cookie: cookie).Body;
                Assert.True(titular.Contains("sg-container-content-charging-step-1"), titular);
                Assert.Contains("/Charging/EditProfile", titular);
                // "+" is a space in form encoding, so "Rua+B" must be stored as "Rua B".
                Assert.True((bool)Json(_site.Post("/Charging/EditProfile", dados.Replace("Rua+A", "Rua+B"), cookie: cookie))["Ok"]);
                Assert.Equal("Rua B", DOReferenciaUtilizador.GetAtivoByUtilizador(aluno.ID).MoradaCliente);

                // Posts a form to a /Charging action with the cookie and returns the parsed JSON.
                Func<string, string, JObject> passo = (acao, form) => Json(_site.Post("/Charging/" + acao, form, cookie: cookie));
                // A dynamic top-up stays at step 2 and asks for the amount through GoToStep3.
                var dinamico = passo("GoToStep2", "Tipo=Dinamico");
                Assert.Equal(2, (int)dinamico["Step"]);
                Assert.Contains("/Charging/GoToStep3", (string)dinamico["View"]);
                // A Multibanco top-up shows the fixed reference made at subscription.
                Assert.Contains(registo.Referencia, (string)passo("GoToStep2", "Tipo=Multibanco")["View"]);
                // PayShop goes straight to step 3 and stores a PayShop reference on the
                // subscription record.
                var payShop = passo("GoToStep2", "Tipo=PayShop");
                Assert.Equal(3, (int)payShop["Step"]);
                var referenciaPayShop = DOReferenciaUtilizador.GetAtivoByUtilizador(aluno.ID).ReferenciaPayShop;
                Assert.Contains(referenciaPayShop, (string)payShop["View"]);
                // Asking again must show the same stored PayShop reference.
                Assert.Contains(referenciaPayShop, (string)passo("GoToStep2", "Tipo=PayShop")["View"]);

                var mb = passo("GoToStep3", "Tipo=Dinamico&Valor=20");
                Assert.Equal(3, (int)mb["Step"]);
                Assert.Contains("21098", (string)mb["View"]);
                // 500 is over the MontanteMaximo of 200 saved by Gateway(), so the step is
                // refused.
                Assert.False((bool)passo("GoToStep3", "Tipo=Dinamico&Valor=500")["Ok"]);
                Assert.True((bool)passo("GoToStep3", "Tipo=MBWay&Valor=20&NumeroTelemovel=912345678")["Ok"]);
                // The wallet top-up answers with a checkout URL under the saved WalletBaseUrl.
                Assert.StartsWith("https://wallet.localhost/checkout/", (string)passo("GoToStep3", "Tipo=MeoWallet&Valor=20")["Message"]);
                // None of the steps above credits the balance.
                Assert.Equal(0m, aluno.GetSaldoNormal());
                // Only the credit authorization credits at once: 0 becomes 15.
                Assert.True((bool)passo("GoToStep3", "Tipo=AutorizacaoDeCredito&Valor=15")["Ok"]);
                Assert.Equal(15m, aluno.GetSaldoNormal());
            }
        }

        [Fact]
        public void TopUpRequestsOfEachGatewayArePendingAndTheDirectGatewaysReferenceIsMailed()
        {
            DOUtilizador aluno;
            var cookie = Aluno("5353", out aluno);
            // A unique e-mail address lets the mail check below match only this user.
            var email = Guid.NewGuid().ToString("N") + "@localhost";
            Assert.True(App.DB2.UpdateProperties<DOUtilizador>(new { Email = email }, aluno.ID).Ok);
            aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal);
            // Folder where the SMTP server drops each received message as an .eml file.
            var pasta = TestUtil.TempDir();
            using (new MagicTests.Parametros(Gateways))
            using (var correio = new MailServer.SmtpServer(0, pasta))
            {
                Gateway();
                // Every existing mail server setting is soft-deleted so the new default one,
                // pointing at the local server on correio.Port, is the one in use.
                App.DB2.Execute("update tblConfigEmailServer set deleted = true", null);
                Assert.True(App.DB2.Insert(new DOConfigEmailServer { Servidor = "127.0.0.1", Porta = correio.Port, Utilizador = "escola@localhost", PorDefeito = true }).Ok);

                Assert.Equal("912345678", Pendente(_site.Post("/Charging/Carregar", "Tipo=Gateway_MBWay&Valor=20&NumeroTelemovel=912345678", cookie: cookie), aluno.ID).Telemovel);
                // A two-digit phone number is refused.
                Assert.False((bool)Json(_site.Post("/Charging/Carregar", "Tipo=Gateway_MBWay&Valor=20&NumeroTelemovel=12", cookie: cookie))["Ok"]);
                var spg = _site.Post("/Charging/CarregarSPG", "Tipo=Gateway_Multibanco&Valor=25", cookie: cookie);
                // The reference returned in the JSON must be the one stored on the pending row.
                Assert.Equal((string)Json(spg)["Value"]["Referencia"], Pendente(spg, aluno.ID).Referencia);
                // 25 is stored in cents as 2500.
                Assert.Equal(2500, Pendente(_site.Post("/Charging/CarregarSPG", "Tipo=Gateway_MBWay&Valor=25&NumeroTelemovel=912345678", cookie: cookie), aluno.ID).Valor);
                // CarregarSPG does not accept the Tipo "SIBS".
                Assert.False((bool)Json(_site.Post("/Charging/CarregarSPG", "Tipo=SIBS&Valor=25", cookie: cookie))["Ok"]);

                var dpg = Pendente(_site.Post("/Charging/CarregarDPG", "Tipo=SIBS_Multibanco&Valor=30", cookie: cookie), aluno.ID);
                Assert.Equal((int)TipoPaymentProvider.DPG_MB, dpg.Provider);
                Assert.Equal("912345678", Pendente(_site.Post("/Charging/CarregarDPG", "Tipo=SIBS&Valor=30&NumeroTelemovel=912345678", cookie: cookie), aluno.ID).Telemovel);
                // Over the 200 maximum, so no row is stored and no mail is sent.
                Assert.False((bool)Json(_site.Post("/Charging/CarregarDPG", "Tipo=SIBS_Multibanco&Valor=500", cookie: cookie))["Ok"]);
                // Single() expects exactly one message, so of all the requests above only the DPG
                // Multibanco one may send mail.
                var mail = File.ReadAllText(Directory.GetFiles(pasta, "*.eml").Single());
                // Keeps the headers up to the first blank line and decodes the rest as one base64
                // UTF-8 body, so the address and reference can be searched as plain text.
                mail = mail.Substring(0, mail.IndexOf("\r\n\r\n")) + System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\r\n\r\n")).Trim()));
                Assert.Contains(email, mail);
                Assert.Contains(dpg.Referencia, mail);
                // No request credits the balance before payment.
                Assert.Equal(0m, aluno.GetSaldoNormal());
            }
        }

        [Fact]
        public void PaidCallbacksTopUpOrPayTheInvoiceOnceAndUnknownUnpaidOrUnsignedOnesChangeNothing()
        {
            DOUtilizador aluno;
            var cookie = Aluno("5454", out aluno);
            // The account is kept to bill the invoices made below.
            var conta = aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal).Value;
            using (new MagicTests.Parametros(Gateways))
            {
                var caixa = Gateway();
                // Soft-deletes the till's closings; the test then expects crediting to leave this
                // till open.
                App.DB2.Execute("update tblFechoCaixa set deleted = true where refPlano = @Caixa", new { Caixa = caixa.ID });
                Func<Response> pedido = () => _site.Post("/Charging/CarregarSPG", "Tipo=Gateway_Multibanco&Valor=10", cookie: cookie);
                // Marks a transaction or operation as paid through the Pagamentos type; the test
                // requires true.
                Func<string, bool> pagar = referencia => (bool)_site.Call(Pagamentos, "MarcarPago", referencia, 0m);

                // SIBS's encrypted webhook: a pending or forged notification changes nothing; a paid one tops up once
                var spg = Pendente(pedido(), aluno.ID);
                // Posts an encrypted notification: n[0] is the initialization vector, n[1] the
                // authentication tag and n[2] the body.
                Func<string[], Response> webhook = n => _site.Api("POST", "/Charging/CallbackSPG", n[2], false, "Content-Type: text/plain", "X-Initialization-Vector: " + n[0], "X-Authentication-Tag: " + n[1]);
                Func<string[]> notificacao = () => (string[])_site.Call(Pagamentos, "NotificacaoCifrada", spg.TransactionID, "PURS");
                // Sent while the payment is still pending, so it must not credit.
                webhook(notificacao());
                // Captured before payment, then sent after it with a wrong tag and an altered
                // body; the balance must stay 0.
                var forjada = notificacao();
                Assert.True(pagar(spg.TransactionID));
                webhook(new[] { forjada[0], "forjada", forjada[2].Replace("Pending", "Success") });
                Assert.Equal(0m, aluno.GetSaldoNormal());
                var resposta = webhook(notificacao());
                Assert.True(resposta.Body.Contains("Success"), resposta.ToString());
                // A second genuine notification must not credit again, so the balance is 10, not
                // 20.
                webhook(notificacao());
                Assert.Equal(10m, aluno.GetSaldoNormal());
                Assert.True(DOFechoCaixa.CheckCaixaAberta(caixa));

                // PayPay's signed webhook
                var paypay = Pendente(pedido(), aluno.ID);
                // Body of a confirmed state for the pending transaction.
                var corpo = "{\"id\":\"" + paypay.TransactionID + "\",\"stateDetails\":{\"state\":\"confirmed\"}}";
                Func<string, Response> assinado = s => _site.Api("POST", "/Charging/CallbackPaypay", corpo, false, "PayPay-Signature: " + s);
                // A wrong signature gets 400; a right one for an unpaid transaction gets 500.
                Assert.Equal(400, assinado("assinatura-errada").Status);
                Assert.Equal(500, assinado((string)_site.Call(Pagamentos, "Assinatura", corpo)).Status);
                Assert.True(pagar(paypay.TransactionID));
                Assert.Equal(200, assinado((string)_site.Call(Pagamentos, "Assinatura", corpo)).Status);
                // Repeating the paid notification answers 200 but credits once: 10 + 10 = 20.
                Assert.Equal(200, assinado((string)_site.Call(Pagamentos, "Assinatura", corpo)).Status);
                Assert.Equal(20m, aluno.GetSaldoNormal());

                // the wallet's return (opid) of a reference made now
                Assert.True((bool)Json(_site.Post("/ValnotraWallet/Subscribe", "Nome=Rita&Nif=123456789&Morada=Rua&CodigoPostal=4700&Localidade=Braga&Email=r%40localhost&Telemovel=912345678&AceitoCondicoesServico=true", cookie: cookie))["Ok"]);
                // Takes the first nine-digit number shown in a table cell of the step 3 view as
                // the operation id.
                var opid = System.Text.RegularExpressions.Regex.Match((string)Json(_site.Post("/Charging/GoToStep3", "Tipo=Dinamico&Valor=12", cookie: cookie))["View"], "<td>(\\d{9})</td>").Groups[1].Value;
                Func<string, Response> retorno = id => _site.Get("/Charging/Retorno?opid=" + id);
                // The return fails while unpaid and for an unknown id.
                Assert.False((bool)Json(retorno(opid))["Ok"]);
                Assert.False((bool)Json(retorno("999999999"))["Ok"]);
                Assert.True(pagar(opid), opid);
                Ok(retorno(opid));
                Ok(retorno(opid));
                // Two paid returns credit 12 once: 20 + 12 = 32.
                Assert.Equal(32m, aluno.GetSaldoNormal());

                // an invoice paid by its Multibanco reference (IfThen) or through the wallet: its receipt, once
                Func<DODocumento> fatura = () =>
                {
                    var produto = new DOProduto { Descricao = "Visita de estudo", PrecoBase = 8m, PodeVender = true };
                    Assert.True(App.DB2.Insert(produto).Ok);
                    return DocOperations.Venda(conta, new List<ItemVendaIV> { new ItemVendaIV { id = produto.ID, quantity = 1 } }).Value;
                };
                var porMB = fatura();
                // Links the invoice to a Multibanco reference built from its ID, which the
                // callback below must send back.
                Assert.True(App.DB2.Insert(new DODocumentoMultibanco { refDocumento = porMB.ID, Entidade = "11604", Referencia = "555" + porMB.ID }).Ok);
                // The invoice has debited the balance: 32 − 8 = 24.
                Assert.Equal(24m, aluno.GetSaldoNormal());
                Func<string, Response> ifThen = chave => _site.Post("/Charging/CallbackIfThenMultibanco", "chave=" + chave + "&entidade=11604&referencia=555" + porMB.ID + "&valor=8&data=&terminal=");
                // A wrong key is expected to be redirected to the login page.
                Assert.Contains("Location: /Account/Login", ifThen("errada").Headers);
                Ok(ifThen("YOUR_CALLBACK_KEY"));
                Ok(ifThen("YOUR_CALLBACK_KEY"));
                // Paying the invoice twice credits its 8 once, back to 32, and leaves one receipt
                // of 8.
                Assert.Equal(32m, aluno.GetSaldoNormal());
                Assert.Equal(8m, RecibosDepois(porMB.ID));

                var pelaWallet = fatura();
                // Asks for a reference of 8 for the invoice; _site.Call returns an object, so its
                // Referencia property is read by reflection.
                var pedidoWallet = _site.Call(Pagamentos, "PedidoReferencia", "", 8m, pelaWallet.ID.ToString());
                var operacao = (string)pedidoWallet.GetType().GetProperty("Referencia").GetValue(pedidoWallet);
                Func<Response> wallet = () => _site.Api("POST", "/Charging/CallbackPTPay", "{\"operation_id\":\"" + operacao + "\"}");
                // The wallet callback fails until the operation is marked paid.
                Assert.False((bool)Json(wallet())["Ok"]);
                Assert.True(pagar(operacao));
                Ok(wallet());
                Ok(wallet());
                Assert.Equal(8m, RecibosDepois(pelaWallet.ID));
                // The second invoice's debit and its paid receipt cancel out, so the balance stays
                // 32.
                Assert.Equal(32m, aluno.GetSaldoNormal());

                // Easypay's webhook with its code
                DOConfigParam.SaveParam("EasypayCode", "codigo-easypay");
                var easypay = Pendente(pedido(), aluno.ID);
                Assert.True(pagar(easypay.TransactionID));
                Func<string, Response> notificar = codigo => _site.Api("POST", "/Charging/CallbackEasypay", "{\"id\":\"" + easypay.TransactionID + "\",\"status\":\"success\"}", false, "x-easypay-code: " + codigo);
                // A wrong code gets 500 and changes nothing.
                Assert.Equal(500, notificar("outro").Status);
                Assert.Equal(32m, aluno.GetSaldoNormal());
                Assert.Equal(200, notificar("codigo-easypay").Status);
                // The right code credits the 10 of the paid request: 32 + 10 = 42.
                Assert.Equal(42m, aluno.GetSaldoNormal());

                // an invoice paid over its amount: the receipt of what it owed and an advance of the rest
                var aMais = fatura();
                Assert.True(App.DB2.Insert(new DODocumentoMultibanco { refDocumento = aMais.ID, Entidade = "11604", Referencia = "555" + aMais.ID }).Ok);
                // Pays 10 for an invoice of 8.
                Ok(_site.Post("/Charging/CallbackIfThenMultibanco", "chave=YOUR_CALLBACK_KEY&entidade=11604&referencia=555" + aMais.ID + "&valor=10&data=&terminal="));
                // A receipt of 8 and an advance of 2 add up to 10.
                Assert.Equal(10m, RecibosDepois(aMais.ID));
            }
        }

        /// <summary>The total of the receipts and advances of the invoice's user made after it.</summary>
        static decimal RecibosDepois(long faturaID)
        {
            // The invoice is read only for its user.
            var fatura = App.DB2.FindByKey<DODocumento>(faturaID);
            // Documents with a higher ID than the invoice count as made after it, and a missing
            // Total counts as zero.
            return App.DB2.Query<DODocumento>().Where("refUtilizador = @U and DocumentoID > @ID and TipoDocumentoTipo in (@Recibo, @Adiantamento)")
                .Parameters(new { U = fatura.refUtilizador, ID = faturaID, Recibo = DocumentBase.TipoRecibo, Adiantamento = DocumentBase.TipoAdiantamento })
                .ToList().Sum(d => d.Total.GetValueOrDefault());
        }

        [Fact]
        public void SigeV3AsksChecksCancelsRefundsAndLinksGatewayPaymentsOnlyWithItsClientId()
        {
            DOUtilizador aluno;
            Aluno("5555", out aluno);
            aluno.CriarContaSeNaoExistir(UtilizadorContaTipos.Normal);
            using (new MagicTests.Parametros(Gateways))
            {
                Gateway();
                // Uses the SIBSPaymentGateway type for the API payments.
                DOConfigParam.SaveParam("APIPagamentoTipos", ((int)APIPagamentoTipos.SIBSPaymentGateway).ToString());
                // Calls a v3 endpoint by GET with the given client id and parses its JSON.
                Func<string, string, JObject> v3 = (url, cliente) => Json(_site.Api("GET", "/Charging/SIGEV3" + url, null, false, "X-IBM-Client-Id: " + cliente));
                // A client id other than the saved "cliente-sibs" is refused.
                Assert.False((bool)v3("CarregarSPG?utilizadorID=" + aluno.ID + "&valor=10&numeroTelemovel=912345678&tipoDocumento=1", "outro")["Ok"]);
                // The user, amount and phone number travel as query parameters; Value is the new
                // request's ID.
                Func<long> carregar = () => (long)v3("CarregarSPG?utilizadorID=" + aluno.ID + "&valor=10&numeroTelemovel=912345678&tipoDocumento=1", "cliente-sibs")["Value"];
                var id = carregar();
                Assert.Equal("Pending", (string)v3("EstadoSPG?id=" + id, "cliente-sibs")["Value"]["Estado"]);
                Assert.False((bool)v3("EstadoSPG?id=" + id, "outro")["Ok"]);
                Assert.False((bool)v3("CancelarSPG?id=" + id + "&amount=10", "outro")["Ok"]);
                // A pending request cannot be refunded, only canceled.
                Assert.False((bool)v3("ReembolsarSPG?id=" + id + "&amount=10", "cliente-sibs")["Ok"]);
                Assert.True((bool)v3("CancelarSPG?id=" + id + "&amount=10", "cliente-sibs")["Ok"]);
                Assert.Equal("Canceled", (string)v3("EstadoSPG?id=" + id, "cliente-sibs")["Value"]["Estado"]);

                var pago = carregar();
                Assert.True((bool)_site.Call(Pagamentos, "MarcarPago", DODocumentoAPI.GetByID(pago).TransactionID, 0m));
                // Once paid, the request is refunded once; a second refund is refused.
                Assert.True((bool)v3("ReembolsarSPG?id=" + pago + "&amount=10", "cliente-sibs")["Ok"]);
                Assert.False((bool)v3("ReembolsarSPG?id=" + pago + "&amount=10", "cliente-sibs")["Ok"]);
                Assert.False((bool)v3("DocumentoSPG?id=" + pago + "&documentoid=77", "outro")["Ok"]);
                // Links the request to document 77, which must then be stored in refDocumento.
                Assert.True((bool)v3("DocumentoSPG?id=" + pago + "&documentoid=77", "cliente-sibs")["Ok"]);
                Assert.Equal(77L, DODocumentoAPI.GetByID(pago).refDocumento);
                // None of these v3 requests credits the student's balance.
                Assert.Equal(0m, aluno.GetSaldoNormal());
            }
        }

        [Fact]
        public void APaidInovarPreInscriptionInvoicesItsCustomerAndTellsInovarOnce()
        {
            var chave = "inovar-" + Guid.NewGuid().ToString("N");
            var porta = ElteTecTests.FreePort();
            var escola = DOEscola.Get();
            // The school needs a NIF, since InovarServer is built with it.
            if (string.IsNullOrEmpty(escola.NIF)) Assert.True(App.DB2.UpdateProperties<DOEscola>(new { NIF = "501234567" }, escola.ID).Ok);
            // Random pre-inscription number and NIF, so earlier runs do not interfere; the NIF
            // always has nine digits.
            var inscricao = Numbers.Next(1000000, int.MaxValue);
            var nif = "5" + Numbers.Next(10000000, 99999999);
            // The pre-inscription product is inserted with price 0 only when it is missing.
            App.DB2.Execute("insert into tblProduto (ProdutoID, Descricao, PrecoBase, PodeVender) values (21715, 'Pré-inscrição', 0, true) on conflict do nothing", null);
            using (new MagicTests.Parametros(Gateways.Concat(new[] { "UrlApiInovar", "ApiKeyInovar" }).ToArray()))
            using (var inovar = new InovarApi.InovarServer(porta, chave, DOEscola.Get().NIF))
            {
                Gateway();
                DOConfigParam.SaveParam("UrlApiInovar", "http://127.0.0.1:" + porta + "/api");
                DOConfigParam.SaveParam("ApiKeyInovar", chave);
                // Registers with InovarServer the pre-inscription and the customer data to be
                // invoiced.
                inovar.PreInscricao(inscricao, "{\"Nif\":\"" + nif + "\",\"Nome\":\"Encarregado Novo\",\"Morada\":\"Rua C\",\"CodigoPostal\":\"4700-002\",\"Localidade\":\"Braga\"}");
                // utilizadorID carries the pre-inscription number here, since tipoDocumento is
                // PreInscricao.
                var id = (long)Json(_site.Api("GET", "/Charging/SIGEV3CarregarSPG?utilizadorID=" + inscricao + "&valor=15&numeroTelemovel=912345678&tipoDocumento=" + (int)GatewayTipoDocumento.PreInscricao,
                                              null, false, "X-IBM-Client-Id: cliente-sibs"))["Value"];
                var transacao = DODocumentoAPI.GetByID(id).TransactionID;
                Assert.True((bool)_site.Call(Pagamentos, "MarcarPago", transacao, 0m));
                Func<Response> webhook = () =>
                {
                    var n = (string[])_site.Call(Pagamentos, "NotificacaoCifrada", transacao, "PURS");
                    return _site.Api("POST", "/Charging/CallbackSPG", n[2], false, "Content-Type: text/plain", "X-Initialization-Vector: " + n[0], "X-Authentication-Tag: " + n[1]);
                };
                // Sent twice, yet the customer must be invoiced once and InovarServer told once.
                webhook();
                webhook();
                var pago = DODocumentoAPI.GetByID(id);
                Assert.Equal("Success", pago.Estado);
                // The customer is found by the NIF, and both the request and the invoice must
                // point to it.
                var cliente = DOTerceiro.GetClienteByNIF(nif);
                Assert.Equal(cliente.ID, pago.refTerceiro);
                var fatura = App.DB2.FindByKey<DODocumento>(pago.refDocumento.Value);
                Assert.Equal(15m, fatura.Total);
                Assert.Equal(cliente.ID, fatura.refTerceiro);
                // InovarServer must record exactly one payment, as space-separated "inscription
                // invoiceID amount".
                var paga = inovar.Pagas.Single().Split(' ');
                Assert.Equal(new[] { inscricao.ToString(), fatura.ID.ToString() }, paga.Take(2));
                // The amount is parsed with the invariant culture so "15.00"-style text reads the
                // same everywhere.
                Assert.Equal(15m, decimal.Parse(paga[2], System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
