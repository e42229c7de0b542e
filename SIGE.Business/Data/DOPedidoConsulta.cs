namespace SIGE.Business.Data
{
    /// <summary>A request for a consultation of documents, whose states the document pages send as a request's state
    /// (RequisicaoUtilizadorEstado: waiting, none asked yet; processed, asked).</summary>
    public class DOPedidoConsulta
    {
        public enum Estado
        {
            AguardarProcessamento = Enums.RequisicaoUtilizadorEstado.Nenhum,
            Processado = Enums.RequisicaoUtilizadorEstado.Solicitada
        }
    }
}
