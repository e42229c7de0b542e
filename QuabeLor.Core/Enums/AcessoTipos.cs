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
        Fora = 3,
        NadaOuUltimo = 4,
        Ultimo = 5,
        /// <summary>The exit of a guardian's attendance (atendimento EE).</summary>
        SOUT = 6,
        EntradaNoPosto = 7,
        SaidaDoPosto = 8,
        Saida = 9,
        ChamadaAcompanhada = 10,
        /// <summary>An escorted pupil's entry or exit, recorded at the gatehouse with the escort.</summary>
        AcompanhadoEntrada = Entrada,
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
