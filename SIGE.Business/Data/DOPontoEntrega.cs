using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A point where the shop's purchases are picked up; offered on the users' portal when DisponivelPortal.</summary>
    [Table("tblPontoEntrega")]
    public class DOPontoEntrega : DataObject
    {
        public string Descricao { get; set; }
        public bool DisponivelPortal { get; set; }
    }
}
