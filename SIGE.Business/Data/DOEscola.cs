using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>The school the installation serves (its name, contacts and tax number); the principal one when there are several.</summary>
    [Table("tblEscola")]
    public class DOEscola : DataObject
    {
        [NotMapped]
        public long EscolaID { get { return ID; } set { ID = value; } }

        public string Nome { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }
        public string NIF { get; set; }
        public bool Principal { get; set; }
        /// <summary>The school's logo (the image file's bytes).</summary>
        public byte[] LogoImagem { get; set; }

        public System.Drawing.Image Logo
        {
            get { return LogoImagem == null ? null : System.Drawing.Image.FromStream(new System.IO.MemoryStream(LogoImagem)); }
        }

        /// <summary>The principal school (else the first), or null when none is configured.</summary>
        public static DOEscola Get()
        {
            return App.DB2.Query<DOEscola>().OrderByDescending("Principal").OrderBy("ID").FirstOrDefault();
        }

        public static DOEscola GetPricipal()
        {
            return Get();
        }
    }
}
