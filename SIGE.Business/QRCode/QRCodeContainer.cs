using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SIGE.Business.QRCode
{
    /// <summary>
    /// A QR code of the school's services other than a user's: JSON {"Tipo": n, "Valor": "..."}. Tipo 1 is a guardian's
    /// attendance (atendimento EE), whose Valor is its key at the school's management system (Inovar).
    /// </summary>
    public class QRCodeContainer
    {
        public int Tipo { get; set; }
        public string Valor { get; set; }

        /// <summary>The code read as such a container; null when it is not one.</summary>
        public static QRCodeContainer GetQRCode(string code)
        {
            try
            {
                var json = JObject.Parse(code);
                return json["Tipo"] == null ? null : json.ToObject<QRCodeContainer>();
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
