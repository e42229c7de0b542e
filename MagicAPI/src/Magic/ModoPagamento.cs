/*
 * Payment modes, where ContaCartao's value 10 sits apart from 1 and 2.
 */
namespace Magic
{
    public enum ModoPagamento
    {
        MBWAY = 1,
        MULTIBANCO = 2,
        ContaCartao = 10,
    }
}
