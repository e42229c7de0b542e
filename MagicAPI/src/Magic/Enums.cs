/*
 * Defines the payment interface and menu option enumerations with explicit numeric values. Menu
 * values have gaps, so code must not assume contiguous numbering or ordinal positions.
 */
namespace Magic
{
    /// <summary>
    /// Interface de pagamento utilizada
    /// </summary>
    public enum InterfacePagamento
    {
        ValnotraWallet = 1,
        Gateway = 2,
        SIGA = 3,
    }

    public enum Menu
    {
        Refeicoes = 7,
        SaldoMovimentos = 8,
        ConsultarAcesso = 9,
        ContaCorrente = 12,
        UsarCartao = 14,
        CarregarCartao = 15,
        Prolongamentos = 17,
        DadosMultibanco = 18,
        Saldo = 19,        
        LevantarCompras = 23
    }

}
