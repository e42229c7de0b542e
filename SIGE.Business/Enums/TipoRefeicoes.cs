namespace SIGEBusiness.Enums
{
    /// <summary>How the school's meals are organised (the setting TipoDeRefeicoes), which decides the Gestor's meal menus.</summary>
    public enum TipoRefeicoes
    {
        Agendadas = 2,
        Diaria = 3,
        Agendadas_E_Diaria = 4
    }
}
