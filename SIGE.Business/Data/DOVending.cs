using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A vending machine of an establishment, known by its identifier.</summary>
    [Table("tblVending")]
    public class DOVending : DataObject
    {
        [Key]
        public long VendingID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return VendingID; }
            set { VendingID = value; }
        }

        public string Nome { get; set; }
        public string Identificador { get; set; }
        public bool Ativa { get; set; }
        public long? refEstablecimento { get; set; }

        /// <summary>The machine of that identifier, or null.</summary>
        public static DOVending GetMaquina(string identificador)
        {
            return App.DB2.Query<DOVending>().Where("Identificador = @Identificador").Parameters(new { Identificador = identificador }).FirstOrDefault();
        }
    }
}
