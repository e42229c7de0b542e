namespace QuabeLor.Core.Enums
{
    /// <summary>What a CAN board or biometric terminal serves beyond an access point (0): an access point with a canteen
    /// check, or a canteen.</summary>
    public enum CanCardModes
    {
        PontoRefeitorio = 1,
        Refeitorio = 2
    }

    /// <summary>What identifies a user on a biometric terminal (the user number sent as its user ID).</summary>
    public enum BioSincronizacaoTipos
    {
        NrUtilizador = 0,
        Cartao = 1,
        Processo = 2
    }

    /// <summary>How a biometric terminal checks a user.</summary>
    public enum BiometriaModoTipos
    {
        Normal = 0
    }

    /// <summary>The check a canteen reader asks for: REC, the lunch authorizations (any other value, the dinner ones).</summary>
    public enum TipoVerificacoes
    {
        REC = 0
    }

    /// <summary>The serial line of a CAN network: the CPS44 converter runs at 19200 baud, the others at 9600.</summary>
    public enum SerialConfigs
    {
        CPS44 = 1
    }
}

namespace QuabeLor.Core.Enums
{
    /// <summary>The way the passes move along a canteen screen's line.</summary>
    public enum SentidoTranslacao
    {
        DaDireitaParaAEsquerda = 0,
        DaEsquerdaParaADireita = 1
    }
}
