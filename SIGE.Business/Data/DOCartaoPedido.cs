/*
 * Maps one card print request of tblCartaoPedido: its key, its time and its CartaoPedidoEstados
 * state. It has no queries.
 */
using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A request to print a card.</summary>
    [Table("tblCartaoPedido")]
    public class DOCartaoPedido : DataObject
    {
        [Key]
        public long CartaoPedidoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return CartaoPedidoID; }
            set { CartaoPedidoID = value; }
        }

        /// <summary>
        /// Nullable, so a request can be stored without a user.
        /// </summary>
        public long? refUtilizador { get; set; }
        public DateTime Data { get; set; }
        public CartaoPedidoEstados Estado { get; set; }
    }
}
