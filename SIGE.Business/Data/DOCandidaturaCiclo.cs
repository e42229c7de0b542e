using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A cycle (tblTurmaCiclo) an application is open to; an application with none is open to all.</summary>
    [Table("tblCandidaturaCiclo")]
    public class DOCandidaturaCiclo : DataObject
    {
        public long refCandidatura { get; set; }
        public long refTurmaCiclo { get; set; }

        public static BaseQuery<DOCandidaturaCiclo> GetByCandidatura(long candidaturaID)
        {
            return App.DB2.FindByReference<DOCandidaturaCiclo>("refCandidatura", candidaturaID);
        }
    }
}
