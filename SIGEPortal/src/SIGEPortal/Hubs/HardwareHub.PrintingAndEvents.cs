/*
 * Groups the hub's printing calls and device events. The Print methods load a document, till
 * closure or Z listing and stop when no default printer name is configured. They then either hand
 * the document to the page-layer printer or render a ticket and send it as graphics or text,
 * depending on UtilizaDriverPOS. The event methods mostly relay messages between connections
 * through per-client or per-device groups; the fingerprint, hardware-list and update calls read or
 * write data or broadcast status. PinRequest asks other clients for a PIN and waits up to five
 * seconds for WebPinResponse to store a reply in LastResponses.
 */
using Microsoft.AspNet.SignalR;
using QuabeLor.Core.Hardware;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Exceptions;
using SIGE.Business.SignalR;
using System.Linq;

namespace SIGEPortal.Hubs
{
    public partial class HardwareHub : Hub
    {
        #region "Pontos"
        /// <summary>
        /// Prints only when SenhaImprime is on or forcePrint is set. Each document line that has a
        /// meal history record gets that record linked to its meal, then its ticket printed.
        /// </summary>
        public void PrintSenhaRefeicao(long docId, bool forcePrint = false)
        {
            if(App.Parametros.QuabeLor.SenhaImprime || forcePrint)
            {
                DODocumento doc = App.DB2.FindByKey<DODocumento>(docId, true);
                // A missing document throws through CheckNull before any printer check.
                CInvalideArgumentException.CheckNull(doc, "doc");
                string printerName = App.Parametros.QuabeLor.PrinterDefaultName;
                // With no printer name, nothing is printed, nothing is linked and nothing is
                // logged.
                if (!string.IsNullOrWhiteSpace(printerName))
                {
                    foreach (DODocumentoLinha Linha in doc.DocumentoLinhaDocumentos)
                    {
                        DORefeicaoHistorico Senha = App.DB2.FindByReference<DORefeicaoHistorico>("refDocumentoLinha", Linha.ID).FirstOrDefault();
                        if (Senha != null)
                        {
                            // The meal is pointed at this history record before printing, so the
                            // link is already written if printing then fails.
                            App.DB2.UpdateProperties<DORefeicao>(new { refRefeicaoHistorico = Senha.ID }, Senha.Refeicao.ID);
                            SIGE.Pages.DocPrinter.PrintSenhaRefeicao(doc, Senha);
                        }
                    }
                }
            }
        }
        public void PrintConsultaDeMesa(long docId)
        {
            DODocumento doc = App.DB2.FindByKey<DODocumento>(docId, true);
            CInvalideArgumentException.CheckNull(doc, "doc");
            string printerName = App.Parametros.QuabeLor.PrinterDefaultName;
            // Unlike the ticket prints below, a missing printer name is not logged here.
            if (!string.IsNullOrWhiteSpace(printerName))
            {
                SIGE.Pages.DocPrinter.PrintConsultaDeMesa(doc);
            }
        }
        public void PrintFechoCaixa(long fechoCaixaID)
        {
            var fechoCaixa = App.DB2.FindByKey<DOFechoCaixa>(fechoCaixaID, true);
            CInvalideArgumentException.CheckNull(fechoCaixa, "fechoCaixa");
            string printerName = App.Parametros.QuabeLor.PrinterDefaultName;
            // A missing printer name is logged with the post ID, and the method returns without
            // printing.
            if (string.IsNullOrEmpty(printerName))
            {
                Log.Error(MioResources.Strings.Nao_existem_impressoras_configuradas + " PostoID:" + App.PostoID.ToString());
                return;
            }
            var ticket = SIGE.Business.Impressao.DocPrinterFactory.Current.GetTicketPrint(fechoCaixa);
            string fechoCaixaString = ticket.GetDocString();
            Log.Debug(fechoCaixaString);
            // With UtilizaDriverPOS, the ticket is cast to Ticket for its graphic form; otherwise
            // the text string logged above is sent. The copy count comes from CopiasFechoCaixa.
            if (App.Parametros.QuabeLor.UtilizaDriverPOS)
                this.PrintGraficTicketServer(printerName, App.Parametros.Contabilidade.CopiasFechoCaixa, ((SIGE.Business.Impressao.Ticket)ticket).GetDocGrafic());
            else
                this.PrintTextTicketServer(printerName, App.Parametros.Contabilidade.CopiasFechoCaixa, fechoCaixaString);
        }
        public void PrintSaldoCaixa()
        {
            string printerName = App.Parametros.QuabeLor.PrinterDefaultName;
            if (string.IsNullOrEmpty(printerName))
            {
                Log.Error(MioResources.Strings.Nao_existem_impressoras_configuradas + " PostoID:" + App.PostoID.ToString());
                return;
            }
            // Same print path as PrintFechoCaixa, but the ticket is built from the current till
            // balance instead of a stored record.
            var ticket = SIGE.Business.Impressao.DocPrinterFactory.Current.GetTicketPrintSaldoCaixa();
            string fechoCaixaString = ticket.GetDocString();
            Log.Debug(fechoCaixaString);
            if (App.Parametros.QuabeLor.UtilizaDriverPOS)
                this.PrintGraficTicketServer(printerName, App.Parametros.Contabilidade.CopiasFechoCaixa, ((SIGE.Business.Impressao.Ticket)ticket).GetDocGrafic());
            else
                this.PrintTextTicketServer(printerName, App.Parametros.Contabilidade.CopiasFechoCaixa, fechoCaixaString);
        }
        public void PrintListagemZ(long listagemZID)
        {
            var z = App.DB2.FindByKey<DOListagemZ>(listagemZID, true);
            CInvalideArgumentException.CheckNull(z, "fechoCaixa");
            string printerName = App.Parametros.QuabeLor.PrinterDefaultName;
            if (string.IsNullOrEmpty(printerName))
            {
                Log.Error(MioResources.Strings.Nao_existem_impressoras_configuradas + " PostoID:" + App.PostoID.ToString());
                return;
            }
            var ticket = SIGE.Business.Impressao.DocPrinterFactory.Current.GetTicketPrint(z);
            string fechoCaixaString = ticket.GetDocString();
            Log.Debug(fechoCaixaString);
            // The Z listing always prints one copy, whereas the till prints use CopiasFechoCaixa.
            if (App.Parametros.QuabeLor.UtilizaDriverPOS)
                this.PrintGraficTicketServer(printerName, 1, ((SIGE.Business.Impressao.Ticket)ticket).GetDocGrafic());
            else
                this.PrintTextTicketServer(printerName, 1, fechoCaixaString);
        }
        public void PrintCards(string reportName, int[] CardRequestIDs)
        {
            string printerName = App.Parametros.QuabeLor.PrinterDefaultName;
            // From a browser connection, the request goes to the other members of this client's
            // hardware group; otherwise Group also includes the caller.
            if (IsBrowser)
                Clients.OthersInGroup(StartGroupHardwareHub + ClientName).PrintCards(printerName, reportName, CardRequestIDs); // manda imprimir no service
            else
            Clients.Group(StartGroupHardwareHub + ClientName).PrintCards(printerName, reportName, CardRequestIDs); // manda imprimir no servidor
        }
        #endregion
        #region "Eventos"
        public void Ping()
        {
            // The caller's connection id travels with the ping to the other group members.
            Clients.OthersInGroup(StartGroupHardwareHub + ClientName).PingHardwareInterface(Context.ConnectionId);
        }
        public void PingHardwareInterfaceReply(string connectionIdToNotify)
        {
            Clients.OthersInGroup(StartGroupHardwareHub + ClientName).PingHardwareInterfaceReply();
        }
        public void FingerReaded(long hardwareID, int qualidade, int passo, int tipo)
        {
            Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).NewFingerDetected(hardwareID, qualidade, passo, tipo);
        }
        public void RegistarBiometria(long hardwareId, long utilizadorId)
        {
            // Delegated to the shared HardwareHubInvoker instance instead of being sent from this
            // hub.
            HardwareHubInvoker.Instance.RegistarBiometria(hardwareId, utilizadorId);
        }
        public void GravarBiometria(long hardwareId, long utilizadorId)
        {
            HardwareHubInvoker.Instance.GravarBiometria(hardwareId, utilizadorId);
        }
        /// <summary>
        /// Overwrites the user's stored fingerprint templates and count; returns false for an
        /// unknown user or a failed save.
        /// </summary>
        public bool GuardaTemplate(long hardwareID, long id, byte[] templates, int number)
        {
            DOUtilizador myUtilizador = DOUtilizador.GetById(id);
            if (myUtilizador == null)
                return false;
            myUtilizador.FingerPrint = templates;
            myUtilizador.FingerPrintNumber = number;
            var result = App.DB2.Save(myUtilizador);
            return result.Ok;
        }
        public string RequestEstabelecimentoUID()
        {
            return DOEstablecimento.GetUpdateUID();
        }
        public System.Collections.Generic.List<HardwareConfig> RequestHardwareList(string nomePosto)
        {
            var postoObj = DOPosto.GetByName(nomePosto);
            // An unknown post name yields an empty list, never null.
            if (postoObj == null) return new System.Collections.Generic.List<HardwareConfig>();
            var lst = DOPostoHardware.GetByPosto(postoObj.ID);
            // p.Tipo.Value requires every hardware row of the post to have a type.
            var lstHardware = lst.Select(p => new HardwareConfig {  ID = p.ID, Tipo= p.Tipo.Value,PortName=p.Porta,CodigoAtivacao=p.CodigoAtivacao }).ToList();
            return lstHardware;
        }
        public void LogErrorInServer(long hardwareID, string error)
        {
            LogError(string.Format("LogErrorInServer -> HardwareId:{0}, error:{1}", hardwareID, error));
        }
        public void NewCartaoCidadao(long hardwareID, InfoCartaoCidadao cartao)
        {
        }
        public void WebPinResponse(string requestID, string response)
        {
            // Stores or replaces the reply under requestID, the key PinRequest polls for.
            LastResponses.AddOrUpdate(requestID, response, (p, J) => response);
        }
        public void PinRequest(long hardwareID)
        {
            // Every other client is asked and receives the caller's connection id.
            Clients.Others.WebPinRequest(Context.ConnectionId);

            string connectionId = Context.ConnectionId;
            var task = new System.Threading.Tasks.Task<string>(() => {
                string result = "";
                var timeout = System.Diagnostics.Stopwatch.StartNew();
                // Polls every 50 ms for up to 5000 ms and removes the reply keyed by the caller's
                // connection id, so it is consumed once; on timeout, result is left null.
                while (!LastResponses.TryRemove(connectionId, out result) && timeout.ElapsedMilliseconds < 5000)
                    System.Threading.Thread.Sleep(50);
                return result;
            });
            task.ContinueWith(p =>
            {
                // Only a non-empty reply is pushed back to the caller with PinResponse.
                if (p.IsFaulted == false && p.IsCompleted && p.Result != "" && p.Result != null)
                {
                    Clients.Caller.PinResponse(p.Result);
                }
            });
            task.Start();
            // The hub call blocks for at most five seconds while the poll runs; the continuation
            // may still send the reply after this wait ends.
            task.Wait(5000);
        }
        /// <summary>
        /// Site-wide updates go to every other connection, tagged main-website-updating.
        /// </summary>
        public void UpdateSiteStart(string messageToShow)
        {
            //Notifica todos os clientes que a página dee ser atualizadaa
            Clients.Others.ShowUpdateStart(messageToShow, "main-website-updating");
        }
        public void UpdateMachineStart(string messageToShow, string machineName)
        {
            // Machine updates go only to that machine's notification group; the machine name is
            // lower-cased before the group name is built.
            Clients.OthersInGroup(StartGroupNameUpdateNotifications + machineName.ToLower()).ShowUpdateStart(messageToShow, "local-service-updating");
        }
        public void UpdateSiteEnd(bool ok, string message)
        {
            //Notifica todos os clientes que a página dee ser atualizada
            Clients.Others.ShowUpdateEnd(ok, message, "main-website-updating");
        }
        public void UpdateMachineEnd(bool ok, string message, string machineName)
        {
            Clients.OthersInGroup(StartGroupNameUpdateNotifications + machineName.ToLower()).ShowUpdateEnd(ok, message, "local-service-updating");
        }
        #endregion

        public bool IsAlive()
        {
            return true;
        }
        public void AbrirGaveta(long hardwareId)
        {
            Log.Debug("AbrirGaveta:" + hardwareId.ToString() + "," + App.Parametros.QuabeLor.PrinterDefaultName);
            // The drawer request carries the default printer name to the device's group.
            Clients.OthersInGroup(StartGroupHardwareHub + hardwareId.ToString()).AbrirGavetaClient(App.Parametros.QuabeLor.PrinterDefaultName);
        }

        public void FecharPosto()
        {
            // The lower-cased host name identifies the post to switch off.
            DesligarPostoRemoto(App.HostName.ToLower());
        }
    }
}
