namespace SIGE.Business.Enums
{
    /// <summary>Whether a product is on sale (the shop lists it with its state).</summary>
    public enum ProdutoEstadoTipos
    {
        Inactivo = 0,
        Activo = 1
    }
}
