namespace SIGE.Business.Enums
{
    /// <summary>The kind of an application (tblCandidatura.Tipo): social support (ASE), meals and family support (MAF), school
    /// transport (TE), an activity of the family support (AF).</summary>
    public enum CandidaturaTipos
    {
        ASE = 0,
        MAF = 1,
        TE = 2,
        AFAtividade = 3
    }

    /// <summary>The state of an application form (tblCandidaturaFicha.Estado and its history).</summary>
    public enum EstadoCandidaturaFichaTipos
    {
        Submetida = 0,
        EmAnalise = 1,
        Aprovada = 2,
        Rejeitada = 3,
        /// <summary>Submitted again (a form the user sent once more).</summary>
        Extra = 4
    }

    /// <summary>The state of a period of an activity's enrolment.</summary>
    public enum EstadoCandidaturaTipos
    {
        PendenteAprovacao = 0,
        Aprovada = 1,
        Rejeitada = 2,
        Faturada = 3
    }

    /// <summary>The kind of a document attached to an application form.</summary>
    public enum CandidaturaFichaDocumentoTipos
    {
        Declaracao = 0,
        Outro = 1
    }

    /// <summary>How a pupil goes to school (a school transport application).</summary>
    public enum TiposTransporte
    {
        Autocarro = 0,
        Comboio = 1,
        Metro = 2,
        Outro = 3
    }
}
