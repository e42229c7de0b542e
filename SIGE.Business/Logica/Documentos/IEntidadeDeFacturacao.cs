namespace SIGE.Business.Logica.Documentos.Bases
{
    /// <summary>Who a document is made out to: a customer (DOTerceiro) or a user's account (DOUtilizadorConta), with its ledger account.</summary>
    public interface IEntidadeDeFacturacao
    {
        long ID { get; }
        long? refPlano { get; }
    }
}
