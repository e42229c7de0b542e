using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A meal period (breakfast, lunch, dinner ...).</summary>
    [Table("tblProdPeriodo")]
    public class DOProdPeriodo : DataObject
    {
        [Key]
        public long ProdPeriodoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return ProdPeriodoID; }
            set { ProdPeriodoID = value; }
        }

        public string Nome { get; set; }

        public static BaseQuery<DOProdPeriodo> GetPeriodos()
        {
            return App.DB2.Query<DOProdPeriodo>().OrderBy("ProdPeriodoID");
        }
    }
}
