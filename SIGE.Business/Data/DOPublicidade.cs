using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>An advertisement the kiosk's standby shows in turn: its picture (SlideShow/View) and an optional text laid
    /// over it at TextoExtraPosX/Y (percent of the width and height).</summary>
    [Table("tblPublicidade")]
    public class DOPublicidade : DataObject
    {
        public string Nome { get; set; }
        public byte[] Imagem { get; set; }
        public string TextoExtra { get; set; }
        public int? TextoExtraPosX { get; set; }
        public int? TextoExtraPosY { get; set; }
    }
}
