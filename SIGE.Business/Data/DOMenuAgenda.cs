using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A menu served on a meal schedule.</summary>
    [Table("tblMenuAgenda")]
    public class DOMenuAgenda : DataObject
    {
        public long refMenu { get; set; }
        public long refRefeicaoAgenda { get; set; }
    }
}
