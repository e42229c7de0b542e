namespace SIGE.Business.Enums
{
    /// <summary>The kind of a user (tblUtilizador.Tipo).</summary>
    public enum UtilizadorGrupoTipos
    {
        Aluno = 1,
        Docente = 2,
        NaoDocente = 3,
        Formando = 4
    }

    /// <summary>The staff kinds of <see cref="UtilizadorGrupoTipos"/>, as the sign-in of staff compares a user's Tipo with them.</summary>
    public enum CustomUsers
    {
        Docente = UtilizadorGrupoTipos.Docente,
        NaoDocente = UtilizadorGrupoTipos.NaoDocente
    }

    /// <summary>The kind of a user's account (tblUtilizadorConta.Tipo): 1 normal, 3 subsidised, 4 guardian's, 9 SIGA, 101 PaperCut.</summary>
    public enum UtilizadorContaTipos
    {
        Normal = 1,
        SubsidioAlimentacao = 3,
        SaldoManuais = 5,
        VisitaEstudo = 6
    }

    /// <summary>How a user of the users' portal signed in.</summary>
    public enum AuthenticationTypes
    {
        Utilizador = 0,
        Encarregado = 1
    }

    /// <summary>The profile of a card issued through NorlaRio (tblCartao.NorlaRioPerfil).</summary>
    public enum NorlaRioCartaoPerfil
    {
    }

    /// <summary>The state of a card issued through NorlaRio (tblCartao.NorlaRioEstado).</summary>
    public enum NorlaRioCartaoEstado
    {
    }

    /// <summary>What a logged read of data was about.</summary>
    public enum ActivityType
    {
        GestaoUtilizadores_Utilizador = 1
    }
}
