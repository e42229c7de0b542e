namespace QuabeLor.Core.Enums
{
    /// <summary>
    /// The direction of an access, as tblUtilizadorAcesso.InOut keeps it (1 in, 9 out: the code's SQL reads them so), or how a
    /// reader or point decides it: a fixed direction, the one before (Ultimo), the device's own code (NadaOuUltimo: a
    /// biometric terminal's TNA key). Access points that call escorted pupils are marked -2 (no name).
    /// </summary>
    public enum AcessoTipos
    {
        Invalido = -1,
        Unknown = 0,
        /// <summary>No direction (the SQL's "Indefinido").</summary>
        Indefinido = Unknown,
        Entrada = 1,
        /// <summary>An escorted pupil's entry or exit (below), recorded at the gatehouse with the escort; the two aliases' places
        /// make Mono's ToString name the values Entrada and Saida.</summary>
        AcompanhadoEntrada = Entrada,
        /// <summary>Either direction (a door opened by hand lets one through either way).</summary>
        Ambos = 2,
        Fora = 3,
        NadaOuUltimo = 4,
        Ultimo = 5,
        /// <summary>The exit of a guardian's attendance (atendimento EE).</summary>
        SOUT = 6,
        EntradaNoPosto = 7,
        SaidaDoPosto = 8,
        Saida = 9,
        ChamadaAcompanhada = 10,
        /// <summary>Passed its card at an entry and did not go in.</summary>
        ERRO_DID_NOT_ENTER = 11,
        NaoEntrou = ERRO_DID_NOT_ENTER,
        /// <summary>Passed its card at an exit and did not go out.</summary>
        ERRO_DID_NOT_EXIT = 12,
        NaoSaiu = ERRO_DID_NOT_EXIT,
        /// <summary>Not identified.</summary>
        ERRO_IDENTIFICACAO = 13,
        Identificacao = ERRO_IDENTIFICACAO,
        /// <summary>The door was left open.</summary>
        ERRO_AOPEN = 14,
        AcompanhadoSaida = Saida
    }

    /// <summary>The direction a reader sends when it leaves the choice to the server (compared with the AcessoTipos value).</summary>
    public static class RequestAccessType
    {
        public const int Auto = -3;
    }

    /// <summary>How a card is read: its number, its serial, or a QR code's text.</summary>
    public enum TipoLeituraCartoes
    {
        TryCardNumber = 0,
        TryCardSerial = 1,
        TryQrCodeValue = 2
    }

    /// <summary>What a browser screen joined to the hub watches (ConnectionMapping).</summary>
    public enum NotificacaoCartaoTipos
    {
        DemorouPoucoTempo = 0,
        AcessoRejeitado = 1,
        Refeitorio = 2
    }

    /// <summary>The state code a door controller reports (logged).</summary>
    public enum ModosPortas
    {
    }
}
