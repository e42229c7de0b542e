using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A card read at a classroom's reader: valid or not, and why.</summary>
    [Table("tblAcessoSala")]
    public class DOAcessoSala : DataObject
    {
        public DateTime Data { get; set; }
        public int InOut { get; set; }
        public string Card { get; set; }
        public long? refUtilizador { get; set; }
        public long refSala { get; set; }
        public bool Valid { get; set; }
        public string Motivo { get; set; }
        public long? refAcessoRegra { get; set; }
    }
}
