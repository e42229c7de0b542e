using SIGE.Business.Enums;

namespace SIGEPorteiro
{
    // The directions the gatehouse's forms send (a manual entry's, a meeting's, the history's filter): AcessoSentidos' numbers.
    public enum sige_direction
    {
        Entrada = AcessoSentidos.Entrada,
        Saida = AcessoSentidos.Saida
    }

    public enum DirecaoRegistoFuncionario
    {
        Entrada = AcessoSentidos.Entrada,
        Saida = AcessoSentidos.Saida
    }

    public enum Direction
    {
        IN = AcessoSentidos.Entrada,
        OUT = AcessoSentidos.Saida
    }
}
