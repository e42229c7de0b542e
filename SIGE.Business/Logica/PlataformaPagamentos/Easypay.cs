namespace SIGE.Business.Logica.PlataformaPagamentos.Easypay.Data
{
    /// <summary>A payment's state as Easypay's webhook posts it (Status: success, failed ...).</summary>
    public class Notification
    {
        public string Id { get; set; }
        public string Status { get; set; }
    }
}
