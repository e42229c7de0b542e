using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user's sign-in token (one per user; the QR code the portal shows signs in with it).</summary>
    [Table("tblUtilizadorToken")]
    public class DOUtilizadorToken : DataObject
    {
        [Key]
        public long? refutilizador { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return refutilizador.GetValueOrDefault(); }
            set { refutilizador = value; }
        }

        public string token { get; set; }
        public DateTime? created { get; set; }
        public bool cartaoAtivo { get; set; }
    }
}
