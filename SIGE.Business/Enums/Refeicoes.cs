namespace SIGE.Business.Enums
{
    /// <summary>The kind of a component of a composed menu.</summary>
    public enum MenuComponenteTipos
    {
        Prato = 1,
        Sopa = 2,
        Sobremesa = 3,
        Outro = 4,
        /// <summary>The users' portal's names: the first and second dish, others; and the menus' salads and drinks.</summary>
        Prato1 = Prato,
        Prato2 = 5,
        Outros = Outro,
        Salada = 6,
        Bebida = 7
    }

    /// <summary>What a product is (a sale's line: a service, such as a meal, moves no stock).</summary>
    public enum ProdutoTipos
    {
        Servico = 1
    }
}

namespace SIGE.Business.Enums
{
    /// <summary>Who asks for a meal booking (the users' portal: a pupil as a collaborator, a guardian).</summary>
    public enum RequerenteTipos
    {
        Colaborador = 1,
        Encarregados = 2
    }

    /// <summary>The state of a take-away order (tblTakeawayEncomendas.Estado).</summary>
    public enum TakeawayEncomendasEstados
    {
        Encomendado = 1,
        Servido = 2,
        Anulado = 3
    }

    /// <summary>The canteen's services a meal access is of.</summary>
    public enum RefeitorioServicos
    {
        Refeitorio = 1,
        Takeaway = 2,
        SigeBox = 3
    }

    /// <summary>The 14 allergens a dish or product declares.</summary>
    public enum AlergenicoCategorias
    {
        Gluten = 1,
        Crustaceos = 2,
        Ovos = 3,
        Peixes = 4,
        Amendoins = 5,
        Soja = 6,
        Leite = 7,
        FrutosDeCasca = 8,
        Aipo = 9,
        Mostarda = 10,
        Sesamo = 11,
        Sulfitos = 12,
        Tremoco = 13,
        Moluscos = 14
    }

    /// <summary>The state of a sale of the users' shop (tblVendaPortalEstado.Estado).</summary>
    public enum EstadoVendaPortal
    {
        Criado = 1,
        emprocessamento = 2,
        Entregue = 3
    }

    /// <summary>The states of documents a statement shows: the closed ones (DocsNormal).</summary>
    public static class DocumentoStatus
    {
        public const int DocsNormal = 30;
    }
}
