/*
 * Numeric codes for the visitor form's paths, split by action: entering, leaving and releasing a
 * card.
 */
namespace SIGEPorteiro.Controllers.Base
{
    /// <summary>The paths of the visitors' form (VisitantesViewModel.PathTaken).</summary>
    public static class MioExtensions
    {
        public enum EnumEntrar
        {
            /// <summary>
            /// The codes run from 1 to 4 across the three enums, so no two paths share a code.
            /// </summary>
            EntradaEntidadeGenerica = 1,
            TemCartao = 2
        }

        public enum EnumSair
        {
            SaidaEntidadeGenerica = 3
        }

        public enum EnumLibertarCartao
        {
            LibertarCartaoEntidadeGenerica = 4
        }
    }
}
