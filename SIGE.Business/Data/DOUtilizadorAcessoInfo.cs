using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>What else was read with an access: the QR code shown, or a vehicle's plate and its picture.</summary>
    [Table("tblUtilizadorAcessoInfo")]
    public class DOUtilizadorAcessoInfo : DataObject
    {
        /// <summary>The information of the access, or null.</summary>
        public static DOUtilizadorAcessoInfo GetByUtilizadorAcesso(long utilizadorAcessoID)
        {
            return SIGE.Business.Apps.App.DB2.FindByReference<DOUtilizadorAcessoInfo>("refUtilizadorAcesso", utilizadorAcessoID).OrderByDescending("ID").FirstOrDefault();
        }

        public long refUtilizadorAcesso { get; set; }
        public string QRCode { get; set; }
        public string Matricula { get; set; }
        /// <summary>The plate's picture as stored (PNG).</summary>
        public byte[] Foto { get; set; }

        public Image Imagem
        {
            get { return Foto == null ? null : Image.FromStream(new MemoryStream(Foto)); }
            set
            {
                if (value == null) { Foto = null; return; }
                using (var png = new MemoryStream())
                {
                    value.Save(png, ImageFormat.Png);
                    Foto = png.ToArray();
                }
            }
        }
    }
}
