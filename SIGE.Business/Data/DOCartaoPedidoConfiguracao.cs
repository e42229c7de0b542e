using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>How a card request is printed (photo, abbreviated name).</summary>
    [Table("tblCartaoPedidoConfiguracao")]
    public class DOCartaoPedidoConfiguracao : DataObject
    {
        public long refCartaoPedido { get; set; }
        public bool ImprimirFotografia { get; set; }
        public string NomeTipoAbreviatura { get; set; }
        public int NomeMaxCaracteres { get; set; }
    }
}
