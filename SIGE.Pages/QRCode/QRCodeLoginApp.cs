using System;
using System.Text;
using Newtonsoft.Json;
using QRCoder;
using SIGE.Business.Enums;

namespace SIGE.Business.QRCode
{
    /// <summary>
    /// What the mobile app reads from a QR code to sign in: its kind, the application and a key (e.g. the system ID and a
    /// one-time ID). The code's text is the JSON of this object in base64.
    /// </summary>
    public class QRCodeLoginApp
    {
        public QRCodeLoginApp(QRCodeTipos tipo, int? aplicacao, string chave)
        {
            Tipo = tipo;
            Aplicacao = aplicacao;
            Chave = chave;
        }

        public QRCodeTipos Tipo { get; set; }
        public int? Aplicacao { get; set; }
        public string Chave { get; set; }

        public string GenerateBase64()
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this)));
        }

        /// <summary>The QR code of <see cref="GenerateBase64"/> as a PNG data URL, for an img src.</summary>
        public string GenerateBase64ToImageSrc()
        {
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(GenerateBase64(), QRCodeGenerator.ECCLevel.Q))
                return "data:image/png;base64," + Convert.ToBase64String(new PngByteQRCode(data).GetGraphic(10));
        }
    }
}
