/*
 * Relays money-reader events and commands between the portal and reader-side clients through
 * SignalR groups named StartGroupHardwareHub plus a hardware ID. Readers report insertions, info,
 * errors and alerts. Insertions are forwarded to the rest of that reader's group and, when tied to
 * a session, stored as DOMoneySession events. Opening inserts a DOMoneySession first, so its ID
 * can be sent to every reader of App.PostoID, and later insertions carry that ID back. Each reader
 * Tipo maps to its own client call, and readers of any other Tipo are silently skipped when
 * opening, testing or closing.
 */
using QuabeLor.Core.Hardware.MoneyReaders;
using Microsoft.AspNet.SignalR;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGEPortal.Hubs.MoneyReaders;
using System.Collections.Generic;
using System.Web;

namespace SIGEPortal.Hubs
{
    public partial class HardwareHub : Hub
    {
        #region IMoneyReaderClient

        /// <summary>
        /// Called by a reader's client for each accepted coin or note. valor is the single
        /// insertion and valorTotal the running amount, and both are pushed to the group before
        /// anything is stored.
        /// </summary>
        public void MoneyRecieved(long hardwareID, decimal valor, MoneyTypes type, decimal valorTotal, long sessioid)
        {
            this.LogDebug($"MoneyRecieved -> hardwareID:{hardwareID}, valor:{valor}, type:{type}" +
                        $",valorTotal:{valorTotal}, sessioid{sessioid}");

            // OthersInGroup leaves out the calling connection, so the reporting reader is not sent
            // its own insertion.
            this.Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).MoneyRecieved(valor, valorTotal);

            // A sessioid of zero or less means no session. OpenMoneyReaderTest opens readers with
            // session 0, so test insertions are shown but never written.
            if (sessioid > 0)
            {
                DOMoneySessionEvent ev = new DOMoneySessionEvent() { refMoneySession = sessioid, Valor = valor };

                // Only MoneyTypes.Coin is booked under Moedas. Every other MoneyTypes value is
                // booked under Notas.
                if (type == MoneyTypes.Coin)
                {
                    ev.Descricao = CalleNor.Strings.Insercao_moeda;
                    ev.Moedas = valor;
                }
                else
                {
                    ev.Descricao = CalleNor.Strings.Insercao_nota;
                    ev.Notas = valor;
                }

                App.DB2.Insert(ev);
            }
        }

        public void MoneyReaderInfo(long hardwareID, string msg) => this.LogInfo($"HardwareID:{hardwareID}, message:{msg}");

        public void MoneyReaderError(long hardwareID, string msg) => this.LogError($"HardwareID:{hardwareID}, message:{msg}");

        /// <summary>
        /// Unlike Info and Error, which only log, an alert is also forwarded to the other members
        /// of the reader's group.
        /// </summary>
        public void MoneyReaderAlert(long hardwareID, string msg)
        {
            this.LogError($"HardwareID:{hardwareID}, message:{msg}");

            this.Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).MoneyReaderAlert(msg);
        }

        #endregion

        /// <summary>
        /// Método para a abertura dos leitores de dinheiro associados ao posto aberto no momento
        /// </summary>
        /// <param name="id">ID do utilizador que iniciou a sessão</param>
        /// <returns>Retorna o ID da Sessão que foi criada</returns>
        public long OpenMoneyReader(long id, string sessionInfo)
        {
            // A non-positive user ID returns -1 before any session is created or any reader is
            // contacted, so callers can tell it apart from a real session ID.
            if (id <= 0)
                return -1;

            this.LogDebug($"OpenMoneyReader -> sessionInfo:{sessionInfo}");

            var moneyReaders = DOPostoHardware.GetMoneyReaders(App.PostoID);

            this.LogDebug($"OpenMoneyReader -> Number of MoneyReaders: {moneyReaders.Count}");

            DOMoneySession session = new DOMoneySession() { refUtilizador = id };

            // The insert has to come before the dispatch, because the readers are handed
            // session.ID and return it in MoneyRecieved as sessioid.
            App.DB2.Insert(session);

            this.OpenMoneyReadersClients(sessionInfo, moneyReaders, session);

            return session.ID;
        }

        //Método para teste de comunicação com o leitor de moeda
        public void OpenMoneyReaderTest()
        {
            //Buscar todos os leitores de moeda associados ao posto
            var moneyReaders = DOPostoHardware.GetMoneyReaders(App.PostoID);

            moneyReaders.ForEach(h =>
            {
                // The JCM types use note-reader calls, while NRI and EMP800 use coin-reader calls.
                // Session 0 and an empty info string mark this as an opening with no session.
                if (h.Tipo == (int)MoneyReaderType.JCMMoneyReader || h.Tipo == (int)MoneyReaderType.JCMMoneyReader2)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).OpenNoteiroJCM(0, "");
                else if (h.Tipo == (int)MoneyReaderType.NRIMoneyReader)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).OpenMoedeiroNRI(0, "");
                else if (h.Tipo == (int)MoneyReaderType.EmonyFastEMP800MoneyReader)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).OpenMoedeiroEMP800(0, "");
            });
        }

        /// <summary>
        /// Sends the same session ID and sessionInfo to every supported reader of the posto. It
        /// returns nothing, so the caller learns nothing about readers that were skipped.
        /// </summary>
        private void OpenMoneyReadersClients(string sessionInfo, List<DOPostoHardware> moneyReaders, DOMoneySession session)
        {
            moneyReaders.ForEach(h =>
            {
                if (h.Tipo == (int)MoneyReaderType.JCMMoneyReader || h.Tipo == (int)MoneyReaderType.JCMMoneyReader2)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).OpenNoteiroJCM(session.ID, sessionInfo);
                else if (h.Tipo == (int)MoneyReaderType.NRIMoneyReader)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).OpenMoedeiroNRI(session.ID, sessionInfo);
                else if (h.Tipo == (int)MoneyReaderType.EmonyFastEMP800MoneyReader)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).OpenMoedeiroEMP800(session.ID, sessionInfo);
            });
        }

        /// <summary>
        /// Método para a abertura dos leitores de dinheiro associados ao posto aberto no momento
        /// </summary>
        /// <param name="valorAPagar">Valor a pagar na venda direta</param>
        public long OpenMoneyReaderVendaDireta(decimal valorAPagar)
        {
            this.LogDebug($"OpenMoneyReaderVendaDireta -> valorAPagar: {valorAPagar}");

            var moneyReaders = DOPostoHardware.GetMoneyReaders(App.PostoID);

            this.LogDebug($"OpenMoneyReaderVendaDireta -> Number of MoneyReaders: {moneyReaders.Count}");

            // Direct-sale sessions are stored with refUtilizador 0 and no user check, unlike
            // OpenMoneyReader, which rejects non-positive IDs.
            DOMoneySession session = new DOMoneySession() { refUtilizador = 0 };
            App.DB2.Insert(session);

            this.OpenMoneyReaderVendaDiretaClients(valorAPagar, moneyReaders, session);

            return session.ID;
        }

        /// <summary>
        /// Passes the amount due rather than sessionInfo, so the readers get the target value of
        /// the sale along with the session ID.
        /// </summary>
        private void OpenMoneyReaderVendaDiretaClients(decimal valorAPagar, List<DOPostoHardware> moneyReaders, DOMoneySession session)
        {
            moneyReaders.ForEach(h =>
            {
                if (h.Tipo == (int)MoneyReaderType.JCMMoneyReader || h.Tipo == (int)MoneyReaderType.JCMMoneyReader2)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).OpenVendaDiretaNoteiroJCM(session.ID, valorAPagar);
                else if (h.Tipo == (int)MoneyReaderType.NRIMoneyReader)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).OpenVendaDiretaMoedeiroNRI(session.ID, valorAPagar);
                else if (h.Tipo == (int)MoneyReaderType.EmonyFastEMP800MoneyReader)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).OpenVendaDiretaMoedeiroEMP800(session.ID, valorAPagar);
            });
        }

        /// <summary>
        /// Método para o fecho dos leitores de dinheiro associados ao posto aberto no momento
        /// </summary>
        /// <param name="id">ID do utilizador que iniciou a sessão</param>
        public void CloseMoneyReader(long id)
        {
            // id is only logged. The close goes to every reader of the current posto whatever the
            // ID, and no session record is updated here.
            this.LogDebug($"CloseMoneyReader -> id: {id}");

            var moneyReaders = DOPostoHardware.GetMoneyReaders(App.PostoID);

            this.LogDebug($"CloseMoneyReader -> Number of MoneyReaders: {moneyReaders.Count}");

            this.CloseMoneyReadersClients(moneyReaders);
        }

        /// <summary>
        /// Close calls carry no session ID, so every matching reader group is told to close,
        /// including readers opened by the test or by a direct sale.
        /// </summary>
        private void CloseMoneyReadersClients(List<DOPostoHardware> moneyReaders)
        {
            moneyReaders.ForEach(h =>
            {
                if (h.Tipo == (int)MoneyReaderType.JCMMoneyReader || h.Tipo == (int)MoneyReaderType.JCMMoneyReader2)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).CloseNoteiroJCM();
                else if(h.Tipo == (int)MoneyReaderType.NRIMoneyReader)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).CloseMoedeiroNRI();
                else if (h.Tipo == (int)MoneyReaderType.EmonyFastEMP800MoneyReader)
                    this.Clients.OthersInGroup(StartGroupHardwareHub + h.ID).CloseMoedeiroEMP800();
            });
        }
    }
}
