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
}

namespace SIGEBusiness.Enums
{
    /// <summary>How meals are kept (the setting TipoDeRefeicoes).</summary>
    public enum TipoRefeicoes
    {
        Simples = 0,
        Complexas = 1,
        Reservas = 2,
        Menus = 3,
        Agendadas = 4,
        Diaria = 5,
        Agendadas_E_Diaria = 6
    }
}
