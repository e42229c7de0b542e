namespace SIGE.Business.Enums
{
    /// <summary>The kind of a component of a composed menu.</summary>
    public enum MenuComponenteTipos
    {
        Prato = 1,
        Sopa = 2,
        Sobremesa = 3,
        Outro = 4
    }

    /// <summary>What a product is (a sale's line: a service, such as a meal, moves no stock).</summary>
    public enum ProdutoTipos
    {
        Servico = 1
    }
}
