/*
 * Maps the vending machine table and looks machines up through App.DB2: by key, by the
 * Identificador text, or all of a workstation's machines. GetByPosto returns VendingModel rows
 * holding only ID, name and port, not full DOVending objects.
 */
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Logica.Vending;

namespace SIGE.Business.Data
{
    /// <summary>A vending machine of an establishment, known by its identifier, on a workstation's port.</summary>
    [Table("tblVending")]
    public class DOVending : DataObject
    {
        [Key]
        public long VendingID { get; set; }

        /// <summary>
        /// Lets code that uses the DataObject ID read and set VendingID; NotMapped keeps it out of
        /// the table's columns.
        /// </summary>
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
        public long? refPosto { get; set; }
        public string Porta { get; set; }

        public static DOVending GetByID(long id)
        {
            return App.DB2.FindByKey<DOVending>(id);
        }

        /// <summary>The machine of that identifier, or null.</summary>
        public static DOVending GetMaquina(string identificador)
        {
            // FirstOrDefault gives null when no machine matches; with duplicate identifiers and no
            // ordering, which one is returned is not fixed.
            return App.DB2.Query<DOVending>().Where("Identificador = @Identificador").Parameters(new { Identificador = identificador }).FirstOrDefault();
        }

        /// <summary>The workstation's machines, as its hardware service takes them.</summary>
        public static List<VendingModel> GetByPosto(DOPosto posto)
        {
            // posto.ID is read directly, so a null posto throws; "VendingID as ID" fills the
            // model's ID, and ordering by VendingID keeps the list order stable.
            return App.DB2.Query<DOVending>().Where("refPosto = @Posto").Parameters(new { Posto = posto.ID }).OrderBy("VendingID")
                .Columns("VendingID as ID", "Nome", "Porta").ToList<VendingModel>();
        }
    }
}
