namespace SIGE.Business.Data
{
    /// <summary>A person with an account: a user of the school (DOUtilizador) or a customer (DOTerceiro).</summary>
    public interface IPerson
    {
        long ID { get; }
        string Nome { get; }
    }
}
