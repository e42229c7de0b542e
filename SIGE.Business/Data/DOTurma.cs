using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A class of a school year, with its cycle and regime; AnoTurma is how it is shown (year and class, e.g. "5.º A").</summary>
    [Table("tblTurma")]
    public class DOTurma : DataObject
    {
        [Key]
        public long TurmaID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return TurmaID; }
            set { TurmaID = value; }
        }

        public string Nome { get; set; }
        public string Ano { get; set; }
        public string AnoTurma { get; set; }
        public long? refCiclo { get; set; }
        public long? refRegime { get; set; }
        public long? refAnoLectivo { get; set; }
        /// <summary>The year of study (tblAno).</summary>
        public long? refAno { get; set; }

        /// <summary>The classes of the active school year.</summary>
        public static BaseQuery<DOTurma> GetTurmasActivas()
        {
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            return App.DB2.Query<DOTurma>().Where("tblTurma.refAnoLectivo = @AnoLectivo").Parameters(new { AnoLectivo = ano == null ? 0 : ano.ID });
        }

        /// <summary>Each user's class in the active school year, as a query to join: refUtilizador, refTurma, NomeTurma.</summary>
        public static BaseQuery<DOTurma> GetFirstTurmas()
        {
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            return App.DB2.Query<DOTurma>()
                .InnerJoin<DOUtilizadorAnoLectivo>("tblTurma.TurmaID = tblUtilizadorAnoLectivo.refTurma and tblUtilizadorAnoLectivo.refAnoLectivo = @AnoLectivoTurmas")
                .Parameters(new { AnoLectivoTurmas = ano == null ? 0 : ano.ID })
                .Columns("tblUtilizadorAnoLectivo.refUtilizador", "max(tblUtilizadorAnoLectivo.refTurma) as refTurma", "max(tblTurma.AnoTurma) as NomeTurma")
                .GroupBy("tblUtilizadorAnoLectivo.refUtilizador");
        }
    }
}
