using System.Drawing;
using System.IO;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>An image (a user's photo, Tipo 1; a news picture, Tipo 2), kept as its file's bytes.</summary>
    [Table("tblImagem")]
    public class DOImagem : DataObject
    {
        [Key]
        public long ImagemID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return ImagemID; }
            set { ImagemID = value; }
        }

        public int Tipo { get; set; }
        public string Nome { get; set; }
        public byte[] Imagem { get; set; }

        /// <summary>The picture (System.Drawing: under Mono it needs libgdiplus).</summary>
        public Image Foto
        {
            get { return Imagem == null ? null : Image.FromStream(new MemoryStream(Imagem)); }
        }
    }
}
