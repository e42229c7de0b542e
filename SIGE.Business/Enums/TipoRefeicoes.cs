namespace SIGEBusiness.Enums
{
    /// <summary>How the school's meals are organised (the setting TipoDeRefeicoes), which decides the Gestor's meal menus and
    /// the menus the portals show (simple or composed menus, reservations, menus).</summary>
    public enum TipoRefeicoes
    {
        Simples = 0,
        Complexas = 1,
        Agendadas = 2,
        Diaria = 3,
        Agendadas_E_Diaria = 4,
        Reservas = 5,
        Menus = 6,
        /// <summary>Integrated menus (the Business edition's menu tiles).</summary>
        MenuIntegrado = 7,
        /// <summary>Meals by timetable (the Business edition's standby shows the week's menu).</summary>
        RefeicoesDeHorario = 8
    }
}
