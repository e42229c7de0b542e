using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A cycle (tblTurmaCiclo) an activity is open to; an activity with none is open to all.</summary>
    [Table("tblAFAtividadeCiclo")]
    public class DOAFAtividadeCiclo : DataObject
    {
        public long refAFAtividade { get; set; }
        public long refTurmaCiclo { get; set; }

        public static BaseQuery<DOAFAtividadeCiclo> GetByAtividade(long atividadeID)
        {
            return App.DB2.FindByReference<DOAFAtividadeCiclo>("refAFAtividade", atividadeID);
        }
    }
}
