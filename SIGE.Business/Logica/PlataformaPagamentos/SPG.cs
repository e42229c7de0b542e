using System;
using System.Threading.Tasks;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Business.Logica.PlataformaPagamentos.SPG
{
    /// <summary>SIBS's payment gateway (stubs/Pagamentos): its encrypted webhook notifications, cancellations and refunds of the
    /// payments asked of it (tblDocumentoAPI).</summary>
    public static class SPGHelper
    {
        /// <summary>The notification's text, decrypted with the webhook's key; refused (ArgumentException) when it is not the gateway's.</summary>
        public static string DecryptNotification(SPGType tipo, string initializationVector, string authenticationTag, string encryptedBody)
        {
            return Pagamentos.Servico.DecifrarNotificacao(initializationVector, authenticationTag, encryptedBody);
        }

        /// <summary>Cancels the pending payment (tblDocumentoAPI) of that ID.</summary>
        public static Task<Result> Cancelar(long id, decimal amount)
        {
            var documento = DODocumentoAPI.GetByID(id);
            if (documento == null) return Task.FromResult(Result.Error("Registo não encontrado"));
            if (!Pagamentos.Servico.Cancelar(documento.TransactionID)) return Task.FromResult(Result.Error("Falha ao cancelar!"));
            App.DB2.UpdateProperties<DODocumentoAPI>(new { Estado = "Canceled", DataEstado = DateTime.Now }, documento.ID);
            return Task.FromResult<Result>(Result.NewOk(""));
        }

        /// <summary>Refunds the paid payment (tblDocumentoAPI) of that ID.</summary>
        public static Task<Result> Reembolsar(long id)
        {
            var documento = DODocumentoAPI.GetByID(id);
            if (documento == null) return Task.FromResult(Result.Error("Registo não encontrado"));
            if (!Pagamentos.Servico.Reembolsar(documento.TransactionID)) return Task.FromResult(Result.Error("Falha ao reembolsar!"));
            App.DB2.UpdateProperties<DODocumentoAPI>(new { Estado = "Refunded", DataEstado = DateTime.Now }, documento.ID);
            return Task.FromResult<Result>(Result.NewOk(""));
        }
    }
}

namespace SIGE.Business.Logica.PlataformaPagamentos.SPG.Data
{
    /// <summary>The gateway's webhook notification of a payment.</summary>
    public class PaymentStatusNotification
    {
        public string NotificationID { get; set; }
        public string TransactionID { get; set; }
        public string PaymentStatus { get; set; }
        public string PaymentType { get; set; }
    }

    /// <summary>The answer to the gateway's webhook.</summary>
    public class PaymentStatusNotificationCallback
    {
        public string NotificationID { get; set; }
        public string StatusCode { get; set; }
        public string StatusMsg { get; set; }
    }
}
