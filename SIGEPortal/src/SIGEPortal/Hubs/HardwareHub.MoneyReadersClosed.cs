/*
 * Finishes money-reader sessions on the hub and reports the outcome to the other connections in
 * the hardware's group. MoneyReaderClosed first requires a configured cash plan and opens the till
 * at zero if it is closed. It then reads the amount stored for the money session and, inside one
 * transaction scope, creates the top-up document, records a session event with the opposite sign
 * and links the document to the session. The document total is then sent back, and depending on
 * the DocumentsPrintCarregamento config value and the ask-before-print setting, the document is
 * printed or the client is asked. MoneyReaderClosedVendaDireta runs only the cash-plan and till
 * checks and echoes the session's direct-sale value; every outcome ends in a Finished message, and
 * exceptions are reported, then rethrown.
 */
using System;
using System.Linq;
using Microsoft.AspNet.SignalR;
using SIGE.Pages.Filters;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica.Documentos;
using SIGE.Business.Logica.Documentos.Bases;

namespace SIGEPortal.Hubs
{
    public partial class HardwareHub : Hub
    {
        public void MoneyReaderClosed(long hardwareID, long id, decimal total)
        {
            // The total argument is only logged; the amount actually charged is re-read from the
            // database below.
            LogDebug("MoneyReaderClosed -> HardwareId:" + hardwareID + ", id:" + id + ", total:" + total);

            try
            {
                //Verifica se foi configurado o Plano de Caixa
                if (App.Parametros.Contabilidade.PlanoCaixa == null)
                {
                    LogError("MoneyReaderClosed -> App.Parametros.Contabilidade.PlanoCaixa == null");

                    // Nothing is written on this path; the client gets an error Result built from
                    // two resource strings.
                    Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).moneyReaderPaymentFinished(Result.Error(CalleNor.Strings.Nao_foi_possivel_concluir_a_opercao + ": " + CalleNor.Strings.Plano_de_caixa_nao_configurado_para_este_posto));
                    return;
                }

                //Verifica se a caixa está aberta => se não está, abre a caisa a zero euros
                if (DOFechoCaixa.CheckCaixaAberta(App.Parametros.Contabilidade.PlanoCaixa) == false)
                {
                    LogDebug("MoneyReaderClosed -> Caixa Fechada -> Abrir Caixa");

                    // The till is opened with an amount of 0 so the top-up can be booked; if
                    // opening fails, nothing else is attempted.
                    var aResult = DOFechoCaixa.AbrirCaixa(0);
                    if (aResult.Ok == false)
                    {
                        LogError("MoneyReaderClosed -> Caixa Fechada -> Erro ao abrir caixa: " + aResult.Message);

                        Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).moneyReaderPaymentFinished(Result.Error(CalleNor.Strings.Nao_foi_possivel_concluir_a_opercao + " (" + CalleNor.Strings.Abertura_de_caixa + "): " + aResult.Message));
                        return;
                    }
                }

                //Leitura do valor a carregar da base de dados
                var dbValues = DOMoneySession.GetValorACarregar(id);
                // Value2 is the amount to load, and Value1 is passed to Carregamento as its second
                // argument. A missing row or a zero amount is reported as success with 0, and
                // nothing is booked.
                if (dbValues == null || dbValues.Value2 == 0)
                {
                    Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).moneyReaderPaymentFinished(Result<decimal>.NewOk(0M));
                    return;
                }

                // Starts as an error with an empty message; Carregamento inside the scope
                // overwrites it.
                Result<DODocumento> aFactura = Result.Error<DODocumento>("");

                // The payment uses the first cash payment mode, and the whole amount is declared
                // as cash.
                var aModoPagementoNumerario = DOModoPagamento.GetFirstModoPagamentoNumerario();

                using (var ts = App.DB2.GetTransationScope())
                {
                    //Associa o crédito à caixa aberta a passa pela sua criação!!
                    aFactura = DocOperations.Carregamento(dbValues.Value2, dbValues.Value1,
                        new SIGE.Business.Data2.Projections.ModosPagamentoDetailsViewModel() { 
                            TipoPagamentoId = aModoPagementoNumerario, 
                            DinheiroValor = dbValues.Value2
                        });
                    
                    if (aFactura.Ok)
                    {
                        // The top-up document total is negative, so negating it stores a positive
                        // movement on the event; for example, a document total of -10.00 gives a
                        // Valor of 10.00.
                        DOMoneySessionEvent aDOMoneySessionEvent = new DOMoneySessionEvent
                        {
                            refMoneySession = id,
                            Descricao = aFactura.Value.Descricao,
                            Valor = -aFactura.Value.Total    //o documento deve ser de Pagamento Negativo => no evento o movimento tem que ser positivo
                        };
                        App.DB2.Insert(aDOMoneySessionEvent);

                        //Update DOMoneySession
                        App.DB2.UpdateProperties<DOMoneySession>(new { CarregamentoDocumentoID = aFactura.Value.ID }, id);

                        // Complete is reached only after the document, the event and the session
                        // link have all been written; on a failed document, the event and the link
                        // are not written.
                        ts.Complete();
                    }
                }

                // Failure is checked after the scope is disposed, so the error message is sent
                // once the transaction block has ended.
                if (aFactura.Ok == false)
                {
                    LogError(CalleNor.Strings.Nao_foi_possivel_concluir_a_opercao + ": " + aFactura.Message);

                    Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).moneyReaderPaymentFinished(Result.Error(CalleNor.Strings.Nao_foi_possivel_concluir_a_opercao + ": " + aFactura.Message));
                    return;
                }
                           
                //Devolve total do Documento de carregamento
                Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).moneyReaderPaymentFinished(Result<decimal>.NewOk(aFactura.Value.Total ?? 0));

                //Leitura do config param "DocumentsPrintCarregamento" 
                //se param = false, envia print do Doc de carregamento
                string aParam_DocumentsPrintCarregamento = DOConfigParam.GetByChave("DocumentsPrintCarregamento").FirstOrDefault() == null ? "False" : DOConfigParam.GetByChave("DocumentsPrintCarregamento").FirstOrDefault().Valor;
                // A missing DocumentsPrintCarregamento entry counts as 'False'. Printing happens
                // only when the value is 'False' or '0': directly when PerguntaImpressao is off,
                // otherwise the client is sent pedirImprimirDoc to ask. Any other value prints
                // nothing. The total sent just above is the document total, or 0 when it is null.
                if ((aParam_DocumentsPrintCarregamento == "False" || aParam_DocumentsPrintCarregamento == "0") && !App.Parametros.QuabeLor.PerguntaImpressao)
                {
                    Print(aFactura.Value.DocumentoID);
                }
                else if ((aParam_DocumentsPrintCarregamento == "False" || aParam_DocumentsPrintCarregamento == "0") && App.Parametros.QuabeLor.PerguntaImpressao)
                {
                    //caso param == false && o utilizador operador quer impressão: é pedido a confirmação do utilizador através de caixa messagem (alert)
                    Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).pedirImprimirDoc(aFactura.Value.DocumentoID);
                }
            }
            catch (Exception ex)
            {
                // The client is told the exception message before the exception is rethrown to
                // SignalR.
                Log.Error(ex, "MoneyReaderClosed");

                Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).moneyReaderPaymentFinished(Result.Error(CalleNor.Strings.Nao_foi_possivel_concluir_a_opercao + ": " + ex.Message));
                throw;
            }
        }

        /// <summary>
        /// Nothing is booked here; valorAPagar and the stored direct-sale value are echoed back
        /// with the session id on every outcome.
        /// </summary>
        public void MoneyReaderClosedVendaDireta(long hardwareID, long id, decimal total, decimal valorAPagar)
        {
            LogDebug("MoneyReaderClosedVendaDireta -> HardwareId:" + hardwareID + ", MoneySessionId:" + id + ", total:" + total + ", valorAPagar:" + valorAPagar);

            // Read before the try block, so an exception here reaches the caller without any
            // moneyReaderPaymentVendaDiretaFinished message.
            decimal valorVendaDireta = DOMoneySession.GetValorVendaDireta(id);

            try
            {
                //Verifica se foi configurado o Plano de Caixa
                if (App.Parametros.Contabilidade.PlanoCaixa == null)
                {
                    LogError("MoneyReaderClosedVendaDireta -> App.Parametros.Contabilidade.PlanoCaixa == null");

                    Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).moneyReaderPaymentVendaDiretaFinished(Result.Error(CalleNor.Strings.Nao_foi_possivel_concluir_a_opercao + ": " + CalleNor.Strings.Plano_de_caixa_nao_configurado_para_este_posto), id, valorAPagar, valorVendaDireta);
                    return;
                }

                //Verifica se a caixa está aberta => se não está, abre a caisa a zero euros
                if (DOFechoCaixa.CheckCaixaAberta(App.Parametros.Contabilidade.PlanoCaixa) == false)
                {
                    LogDebug("MoneyReaderClosedVendaDireta -> Caixa Fechada -> Abrir Caixa");

                    var aResult = DOFechoCaixa.AbrirCaixa(0);
                    if (aResult.Ok == false)
                    {
                        LogError("MoneyReaderClosedVendaDireta -> Caixa Fechada -> Erro ao abrir caixa: " + aResult.Message);

                        Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).moneyReaderPaymentVendaDiretaFinished(Result.Error(CalleNor.Strings.Nao_foi_possivel_concluir_a_opercao + " (" + CalleNor.Strings.Abertura_de_caixa + "): " + aResult.Message), id, valorAPagar, valorVendaDireta);
                        return;
                    }
                }

                // Success carries an empty-string Result; this method never creates a document.
                Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).moneyReaderPaymentVendaDiretaFinished(Result.NewOk(""), id, valorAPagar, valorVendaDireta);
            }
            catch (Exception ex)
            {
                // Same report-then-rethrow pattern as MoneyReaderClosed.
                Log.ErrorException("MoneyReaderClosedVendaDireta", ex);

                Clients.OthersInGroup(StartGroupHardwareHub + hardwareID).moneyReaderPaymentVendaDiretaFinished(Result.Error(CalleNor.Strings.Nao_foi_possivel_concluir_a_opercao + ": " + ex.Message), id, valorAPagar, valorVendaDireta);
                throw;
            }
        }

        /// <summary>
        /// Forwards one display line to the device's group, excluding the caller: three text fields
        /// plus the alignment type of the second.
        /// </summary>
        public void NewLinha1ToDisplay(long hardwareId, string campo1, string campo2, int alinhamentoTipoCampo2, string campo3)
        {
            LogDebug(string.Format("NewLinha1ToDisplay:campo1={0}, campo2={1}, alinhamentoTipoCampo2={2}, campo3={3}, hardwareId={4}", campo1, campo2, alinhamentoTipoCampo2, campo3, hardwareId));
            Clients.OthersInGroup(StartGroupHardwareHub + hardwareId).NewLinha1ToDisplay(campo1, campo2, alinhamentoTipoCampo2, campo3);
        }
    }
}
