/*
 * Checks that strings embedded in QuabeLorPages keep their accented characters, and that
 * CampoObrigatorio takes its field name through string.Format.
 */
using QuabeLor.Pages.Resources;
using Xunit;

namespace SIGE.Tests.QuabeLor.Pages
{
    public class QuabeLorPagesResourceTests
    {
        [Fact]
        public void EmbeddedStrings_KeepAccentsAndPlaceholders()
        {
            Assert.Equal("A atribuição não foi efetuada", QuabeLorPages.A_atribuicao_nao_foi_efetuada_);
            Assert.Equal("O campo 'Nome' é de preenchimento obrigatório.", string.Format(QuabeLorPages.CampoObrigatorio, "Nome"));
        }
    }
}
