using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>An access point (a door or gate) of a location, with its time profile.</summary>
    [Table("tblAcessoPonto")]
    public class DOAcessoPonto : DataObject
    {
        [Key]
        public long AcessoPontoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return AcessoPontoID; }
            set { AcessoPontoID = value; }
        }

        public string Nome { get; set; }
        public long? refAcessoLocal { get; set; }
        public long? refAcessoRegraTimeProfile { get; set; }
    }
}
