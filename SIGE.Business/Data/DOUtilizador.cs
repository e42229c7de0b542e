using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    [Table("tblUtilizador")]
    public class DOUtilizador : DataObject
    {
        [Key]
        public long UtilizadorID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return UtilizadorID; }
            set { UtilizadorID = value; }
        }

        public long? Processo { get; set; }
        public string ExternalID { get; set; }
        public string Nome { get; set; }
        public string NomeCompleto { get; set; }
        public string BI { get; set; }
        public string Email { get; set; }
        public int Tipo { get; set; }
        public long? refImagem { get; set; }
    }
}
