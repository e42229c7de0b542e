namespace SIGE.Business.Enums
{
    /// <summary>
    /// How an access was decided (tblUtilizadorAcesso.TipoAcesso, tblAutocarroAcesso.TipoAcesso): 0 when it was allowed (by
    /// the rules, a biometric terminal or an operator), else why not or what else it was; the lists show 0 as allowed.
    /// </summary>
    public enum AccessValidation
    {
        OK = 0,
        Ok = OK,
        /// <summary>Allowed by a biometric terminal.</summary>
        Nenhuma = OK,
        /// <summary>Allowed by an operator (exits of escorted pupils and their escorts).</summary>
        Aceite = OK,
        Permitido = OK,
        UserPermitted = OK,
        /// <summary>A manual access an operator recorded at the gatehouse.</summary>
        CartaoManual = OK,
        NOK = 1,
        NotAuth = NOK,
        UserDenied = NOK,
        /// <summary>Refused by a biometric terminal.</summary>
        Desconhecido = 2,
        /// <summary>Refused before the access rules: unknown card or user, inactive, expired.</summary>
        VisitorOrMember = 3,
        /// <summary>A guardian's attendance exit by its QR code.</summary>
        ValidaQrCode = 4,
        /// <summary>A school bus.</summary>
        BUSInfantario = 5,
        /// <summary>A boarding on a bus off the user's route.</summary>
        PercursoErrado = 6
    }

    /// <summary>The kind of viewing permission an operator has (tblPermissoesVisualizacao.Tipo, as FilterTypes).</summary>
    public enum PermissoesVisualizacaoOperador
    {
        Refeitorio = QuabeLor.Core.DataObjects.FilterTypes.Refeitorio
    }

    public enum UtilizadorEstados
    {
        Activo = 0,
        Inativo = 1
    }

    public enum CartaoEstados
    {
        Activo = 1,
        Anulado = 2
    }

    /// <summary>A card's kind beyond a user's own card (0): a card of a user's place, of a group.</summary>
    public enum CartaoTipos
    {
        Utilizador = 1,
        Grupo = 2,
        /// <summary>A visitor's card, lent at the gatehouse.</summary>
        Visitante = 3,
        /// <summary>A card lent while the user's own is replaced.</summary>
        TemporarioSubstituicao = 4
    }

    /// <summary>The direction a gatehouse operator records (AcessoTipos' numbers: 1 in, 9 out).</summary>
    public enum AcessoSentidos
    {
        Entrada = 1,
        Saida = 9
    }

    /// <summary>What a reason (tblMotivo) is for.</summary>
    public enum MotivoTipos
    {
        Acessos = 1,
        SubstituicaoCartao = 2
    }

    /// <summary>
    /// How a canteen reader checks a meal: Refeitorio consumes the booked meal; PontoRefeitorio (an access point that
    /// checks meals) and the lunch or dinner authorization lists only check that one is booked and not eaten.
    /// </summary>
    public enum RefeitorioModos
    {
        Refeitorio = 0,
        PontoRefeitorio = 1,
        AutorizadasParaAlmoco = 2,
        AutorizadasParaJanta = 3
    }

    /// <summary>How an escorted pupil's call ended (DOChamadaAcompanhantes.Finalizado; 0 while open).</summary>
    public enum SaidaAcompanhadaTipos
    {
        /// <summary>The escort left through an access point (the garage gate) with the pupil.</summary>
        Garagem = 2
    }
}
