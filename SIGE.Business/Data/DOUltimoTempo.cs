using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A class (refTurma) its teacher (refProfessor) lets out early on a day (Datas): its last period or a free one.</summary>
    [Table("tblUltimoTempo")]
    public class DOUltimoTempo : DataObject
    {
        [Key]
        public long UltimoTempoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return UltimoTempoID; }
            set { UltimoTempoID = value; }
        }

        public long refTurma { get; set; }
        public long refProfessor { get; set; }
        public DateTime Datas { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
    }
}
