/*
 * Meal source types numbered from zero, so SIGE is the default value.
 */
namespace MagicAPI.Models
{
    public enum TipoRefeicoes
    {
        SIGE = 0,
        SIGA = 1,
        VendaDinheiro = 2,
    }
}
