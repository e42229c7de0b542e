using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A page (shop) of the point of sale, shown on the users' portal or not.</summary>
    [Table("corPosPagina")]
    public class DOPOSPagina : DataObject
    {
        [Key]
        public long POSPaginaID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return POSPaginaID; }
            set { POSPaginaID = value; }
        }

        public string Nome { get; set; }
        public bool VisivelSigePortal { get; set; }
        public long? refEntidade { get; set; }
        /// <summary>Its colour (a decimal RGB) or picture (tblImagem) on the pager, and its kind.</summary>
        public string Cor { get; set; }
        public long? refImagem { get; set; }
        public int Tipo { get; set; }

        /// <summary>The products of the page, in its order.</summary>
        public static BaseQuery<DOProduto> GetInfoProdutos(long paginaID)
        {
            return App.DB2.Query<DOProduto>().InnerJoin<DOPOSPaginaProduto>("corPOSPaginaProduto.refProduto = tblProduto.ProdutoID")
                .Where("corPOSPaginaProduto.refPOSPagina = @Pagina").Parameters(new { Pagina = paginaID })
                .Columns("tblProduto.*").OrderBy("corPOSPaginaProduto.Ordem", "tblProduto.ProdutoID");
        }

        /// <summary>The shop pages the users' portal shows.</summary>
        public static List<DOPOSPagina> GetVisivelSigePortal()
        {
            return App.DB2.Query<DOPOSPagina>().Where("VisivelSigePortal = true").OrderBy("Nome").ToList();
        }
    }
}
