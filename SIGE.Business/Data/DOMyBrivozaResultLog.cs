using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>The outcome of a card-creation request to MyBrivoza.</summary>
    [Table("tblMyBrivozaResultLog")]
    public class DOMyBrivozaResultLog : DataObject
    {
        public long IdPedidoBrivoza { get; set; }
        public string Resultado { get; set; }
    }
}
