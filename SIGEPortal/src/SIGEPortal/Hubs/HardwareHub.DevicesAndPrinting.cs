/*
 * Serves device clients: it relays display lines and standby orders to a device's hardware group,
 * and returns CAN, Ethernet, MX and UHF reader configuration for a posto found by name. It
 * broadcasts CAN version and reset requests and replies to every connection, and routes print
 * jobs. Print loads a document, works out the copy count and sends text or graphic tickets through
 * PrintTextTicketServer or PrintGraficTicketServer. Those two pick the target group from the
 * caller's ClientName and IsBrowser.
 */
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Impressao.Grafic;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Exceptions;
using SIGE.Business.ViewModels;
using SIGE.Pages;
using SIGE.Pages.Filters;
using SIGE.Business.Impressao;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SIGEPortal.Hubs
{
    public partial class HardwareHub : Hub
    {
        //Publica uma mensagem de exibição (proprietario-client) para os demais
        public void NewLinha2ToDisplay(long hardwareId, string campo1, string campo2, int alinhamentoTipoCampo2, string campo3)
        {
            LogDebug(string.Format("NewLinha2ToDisplay:campo1={0}, campo2={1}, alinhamentoTipoCampo2={2}, campo3={3}, hardwareId={4}", campo1, campo2, alinhamentoTipoCampo2, campo3, hardwareId));
            // OthersInGroup excludes the sender, so the connection publishing the line never
            // receives its own message.
            Clients.OthersInGroup(StartGroupHardwareHub + hardwareId).NewLinha2ToDisplay(campo1, campo2, alinhamentoTipoCampo2, campo3);
        }
        public void DisplayGoToStandbyMode(long hardwareId)
        {
            LogDebug(string.Format("DisplayGoToStandbyMode:hardwareId={0}", hardwareId));
            string parametroMsg = App.Parametros.POS.MensagemDisplaysDefault;
            // Falls back to a fixed message when the parameter is null or empty.
            parametroMsg = parametroMsg != null && parametroMsg != "" ? parametroMsg : "Exemplo Display - Exemplo+"; 
            string licenca = DOLicenca.getNome();
            // The timestamp comes from the database clock, not the web server's.
            DateTime now = App.DB2.Now;

            LogDebug(string.Format("DisplayGoToStandbyMode:parametroMsg={0}, licenca={1}, now={2}", parametroMsg, licenca, now));
            Clients.OthersInGroup(StartGroupHardwareHub + hardwareId).DisplayGoToStandbyMode(parametroMsg, licenca, now);
        }

        //Solicita uma configuração de placa ao proprietario
        public CanConfig RetrieveCanConfig(string nomePosto)
        {
            var config = new CanConfig();
            var posto = DOPosto.GetByName(nomePosto);

            var redesCan = DORedeCan.GetByPosto(posto.ID);

            // Only the posto's first CAN network is used. With none, the config keeps its default
            // port and baud values and no cards.
            var redeCan = redesCan.FirstOrDefault();

            if (redeCan != null)
            {

                config.PortName = redeCan.SerialPorta;

                // CPS44 selects 19200 baud, and every other setting gives 9600. The card query
                // that follows keeps only cards joined to an access terminal, and its column
                // aliases rename fields into CanCardModel properties (Sentido to ForcedSentido,
                // Modo to Mode).
                config.SerialPortBaudrate = redeCan.SerialConfig == SerialConfigs.CPS44 ? 19200 : 9600;

                //Pega dados do acesso terminal que importa pra gente

                config.CanCards = App.DB2.Query<DORedeCanCard>()
                    .InnerJoin<DOAcessoTerminal>("refRedeCanCard = ID", "", true, true)
                    .Where("refRedeCan = @redeCanID")
                    .Parameters(new { redeCanID = redeCan.ID })
                    .Columns("ID", "CardID", "Sentido as ForcedSentido", "Modelo as CanCardTipo", "Modo as Mode", "LerNCartao as Tlc", "refAcessoPonto as PontoAcessoID", "refRefeitorio as RefeitorioID")
                    .ToList<CanCardModel>();
            }

            return config;
        }

        // RECEPTOR DE SINAL - CAN
        public Boolean NewVersaoDetected_CAN(int canCardID, string versao)
        {
            // The boolean is fixed per method (false here), not a delivery result. Clients.All
            // reaches every connection of the hub, with no group filter.
            LogDebug(string.Format("NewVersaoDetected:canCardID={0}, versao:{1}", canCardID, versao));
            Clients.All.OnVersaoCanCardDetected(canCardID, versao);
            return false;
        }
        // RECEPTOR DE SINAL - CAN
        public Boolean NewResetDetected_CAN(int canCardID, string versao)
        {
            LogDebug(string.Format("NewResetDetected_CAN:canCardID={0}, versao:{1}", canCardID, versao));
            Clients.All.OnResetCanCardDetected(canCardID, versao);
            return false;
        }
        // EMISSOR DE SINAL - CAN
        public Boolean SendResetRequest_CAN(int canCardID)
        {
            LogDebug(string.Format("SendResetRequest_CAN:canCardID={0}", canCardID));
            // Only CardID is set on the model sent. Every connected client receives it and must
            // pick out its own card.
            Clients.All.ResetCanCardByID(new CanCardModel { CardID = canCardID });
            return true;
        }
        // EMISSOR DE SINAL - CAN
        public Boolean SendAllResetRequest_CAN()
        {
            LogDebug(string.Format("SendAllResetRequest_CAN"));
            Clients.All.ResetAllCanCard();
            return true;
        }
        // EMISSOR DE SINAL - CAN
        public Boolean SendVersaoRequest_CAN(int canCardID)
        {
            LogDebug(string.Format("SendVersaoRequest_CAN:canCardID={0}", canCardID));
            Clients.All.GetVersaoCanCardByID(new CanCardModel { CardID = canCardID });
            return false;
        }
        // EMISSOR DE SINAL - CAN
        public Boolean SendAllVersaoRequest_CAN()
        {
            LogDebug(string.Format("SendAllVersaoRequest_CAN"));
            Clients.All.GetVersaoAllCanCard();
            return false;
        }

        //Solicita uma configuração de placa ao proprietario
        public List<RedeEthernetModel> RetrieveEthernetConfig(string nomePosto)
        {
            var posto = DOPosto.GetByName(nomePosto);
            return DORedeEthernet.GetByPosto(posto);
         }

         //Solicita uma configuração de placa ao proprietario
        public List<RedeEthernetModel> RetrieveMxReaderConfig(string nomePosto)
        {
            var posto = DOPosto.GetByName(nomePosto);
            return DOMxReader.GetByPosto(posto);
        }

        //Solicita uma configuração de placa ao proprietario
        public List<RedeUHFModel> RetrieveUHFReaderConfig(string nomePosto)
        {
            var posto = DOPosto.GetByName(nomePosto);
            return DOUHFReader.GetByPosto(posto.ID);
        }

        //O servidor envia uma ordem de impressão para o cliente da aplicação
        public void PrintTextTicketServer(string printerName, int numberofCopies, string text)
        {
            LogDebug(string.Format("PrintTextTicketServer printerName={0};text={1}", printerName, text));
            // A browser caller is left out with OthersInGroup, so the application client in the
            // same hardware group prints and the browser does not receive its own job. A
            // non-browser caller is included in the send.
            if (IsBrowser)
            {
                //Envia a msg pois eu não sou o cliente que queria uma resposta
                Clients.OthersInGroup(StartGroupHardwareHub + ClientName).PrintTextTicket(printerName, numberofCopies, text);
            }
            else
            {
                //Envia pro cliente de aplicação que teria que tratar isso...

                Clients.Group(StartGroupHardwareHub + ClientName).PrintTextTicket(printerName, numberofCopies, text);
            }
        }

        //O servidor envia uma ordem de impressão para o cliente da aplicação
        public void PrintGraficTicketServer(string printerName, int numberofCopies, List<ItemDraw> text)
        {
            LogDebug(string.Format("PrintGraficTicketServer printerName={0};text={1}", printerName, text.ToString()));
            // Uses the same routing as PrintTextTicketServer. text.ToString() logs the list's type
            // name, not its items.
            if (IsBrowser)
            {
                //Envia a msg pois eu não sou o cliente que queria uma resposta
                Clients.OthersInGroup(StartGroupHardwareHub + ClientName).PrintGraficTicket(printerName, numberofCopies, text);
            }
            else
            {
                //Envia pro cliente de aplicação que teria que tratar isso...

                Clients.Group(StartGroupHardwareHub + ClientName).PrintGraficTicket(printerName, numberofCopies, text);
            }
        }



        //Imprime um ticket de venda

        public void Print(Int64 docId)
        {
            var documento = App.DB2.FindByKey<DODocumento>(docId, true);
            // Stops with the argument check when the document ID matches no document.
            CInvalideArgumentException.CheckNull(documento, "doc");

            var printerName = App.Parametros.QuabeLor.PrinterDefaultName;
            if (!string.IsNullOrWhiteSpace(printerName))
            {
                // Copy count: a null Copias gives 1. A value of -1 takes the type's default, where
                // null gives 0, and 0 becomes 1. For example, Copias -1 with NumeroCopiasDefeito
                // null gives 0, which becomes 1.
                var copies = documento.TipoDocumentoSerie.Copias.GetValueOrDefault(1);
                //Se copias for -1 (null do contador que nao pode ficar null) usa o padrão do tipo de documento
                if (copies == -1)
                    copies = documento.TipoDocumentoSerie.TipoDocumento.NumeroCopiasDefeito.GetValueOrDefault();
                //Se tudo falhar usa padrão
                if (copies == 0)
                    copies = 1;

                if (App.Parametros.QuabeLor.UtilizaDriverPOS)
                {
                    // With several copies, the first ticket is built with false and each extra one
                    // with true, and every send asks for 1 copy. For example, 3 copies give one
                    // false send and two true sends.
                    if (copies > 1)
                    {
                       var ticket =  DocPrinterFactory.Current.GetTicketPrint(documento, false);
                       // The GetDocString result is discarded, and the graphic is read from the
                       // same ticket afterwards.
                       ticket.GetDocString();
                       PrintGraficTicketServer(printerName, 1, ticket.GetDocGrafic());

                        //Somado as cópias adicionais
                       for (int i = 1; i < copies; i++)
                       {

                           ticket = DocPrinterFactory.Current.GetTicketPrint(documento, true);
                           ticket.GetDocString();
                           PrintGraficTicketServer(printerName, 1, ticket.GetDocGrafic());
                       }
                    }
                    else
                    {
                        var textPrint = DocPrinterFactory.Current.GetTicketPrint(documento, false);
                        textPrint.GetDocString();
                        // In this branch the count is passed straight to the client, which handles
                        // any repetition.
                        PrintGraficTicketServer(printerName, copies, textPrint.GetDocGrafic());
                    }
                }
                else
                {
                    // The text path has the same first-and-extra-copies structure as the graphic
                    // path above.
                    if (copies > 1)
                    {
                        var text = DocPrinterFactory.Current.GetTicketPrint(documento, false).GetDocString();
                        PrintTextTicketServer(printerName, 1, text);
                        //Somado as cópias adicionais
                        for (int i = 1; i < copies; i++)
                        {
                            text = DocPrinterFactory.Current.GetTicketPrint(documento, true).GetDocString();
                            PrintTextTicketServer(printerName, 1, text);
                        }
                    }
                    else
                    {
                        var text = DocPrinterFactory.Current.GetTicketPrint(documento, false).GetDocString();
                        PrintTextTicketServer(printerName, copies, text);
                    }
                }
            }
            // Runs even when no default printer name is set, so the document is marked printed
            // without any ticket being sent.
            DocPrinterFactory.MarkPrinted(documento);
        }
		//Imprime senha
        public void PrintSenha(Int64 docId)
        {
            // Prints only when a default printer name is set, and never calls MarkPrinted.
            var documento = App.DB2.FindByKey<DODocumento>(docId, true);
            CInvalideArgumentException.CheckNull(documento, "doc");

            var printerName = App.Parametros.QuabeLor.PrinterDefaultName;
            if (!string.IsNullOrWhiteSpace(printerName))
            {
                DocPrinter.PrintSenha(documento);
            }
        }
    }
}
