/*
 * Maps the faces a user enrolled on a biometric terminal. The stored bytes are turned into images
 * on demand, and a lookup returns a user's faces in FaceIndex order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A face a user enrolled on a terminal: its index, templates, flag, and the image and template data.</summary>
    [Table("tblBioUtilizadorFace")]
    public class DOBioUtilizadorFace : DataObject
    {
        public long refUtilizador { get; set; }
        public int FaceIndex { get; set; }
        public int FaceNumOfTemplates { get; set; }
        public int FaceFlag { get; set; }
        public int? FaceImageLen { get; set; }
        public byte[] FaceImage { get; set; }
        public byte[] FaceTemplate { get; set; }

        /// <summary>
        /// Decodes FaceImage into a new Image on every read. It returns null when there are no
        /// bytes, and bytes that are not an image make Image.FromStream throw.
        /// </summary>
        public Image FaceImageData
        {
            get { return FaceImage == null ? null : Image.FromStream(new MemoryStream(FaceImage)); }
        }

        /// <summary>
        /// Works the same way on FaceTemplate: it builds a new Image on each read, or returns null
        /// when there are no bytes.
        /// </summary>
        public Image FaceTemplateData
        {
            get { return FaceTemplate == null ? null : Image.FromStream(new MemoryStream(FaceTemplate)); }
        }

        public static List<DOBioUtilizadorFace> GetByUtilizador(long utilizadorID)
        {
            return App.DB2.Query<DOBioUtilizadorFace>().Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizadorID })
                .OrderBy("FaceIndex").ToList();
        }
    }
}
