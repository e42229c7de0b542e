using System.Linq;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A product's price (and fine) for a fee band.</summary>
    [Table("tblProdutoEscalao")]
    public class DOProdutoEscalao : DataObject
    {
        public long refProduto { get; set; }
        public long refEscalao { get; set; }
        public decimal Preco { get; set; }
        public bool MultaActiva { get; set; }
        public decimal MultaPreco { get; set; }

        /// <summary>The product's price for the user (the kiosk's): its fee band's, else the product's first price (0: none).</summary>
        public static decimal PrecoPara(long produtoID, DOUtilizador utilizador)
        {
            var matricula = utilizador == null ? null : utilizador.UtilizadorAnoLetivo;
            var escalao = matricula == null ? 0 : matricula.refEscalao.GetValueOrDefault();
            var precos = Apps.App.DB2.FindByReference<DOProdutoEscalao>("refProduto", produtoID).OrderBy("refEscalao").ToList();
            var preco = precos.FirstOrDefault(p => p.refEscalao == escalao) ?? precos.FirstOrDefault();
            return preco == null ? 0 : preco.Preco;
        }
    }
}
