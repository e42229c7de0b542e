namespace JalroDex.Enums
{
    /// <summary>The sections of the portal's main menu (MenuTypeAttribute tags a page with its own).</summary>
    public enum MainMenuTipos
    {
        No_Menu = 0,
        Movimentos,
        Mensagens,
        Refeicoes,
        MenuRefeicoes,
        RefeicoesPreMarcadas,
        Notas,
        TakeAway,
        Ementas,
        Acessos,
        Assiduidade,
        Horario,
        Documentos,
        Portas,
        Loja,
        Dependentes,
        AlterarPin,
        Candidaturas,
        DadosUtilizador,
        CarregarCartao,
        MobiBrivoza,
        SigeBox
    }
}
