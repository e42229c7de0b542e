/*
 * Holds one delivery row of a purchase: document, detail and delivery ids, product data and
 * validity in days. It computes its consumption code from the globally configured pre-sale print
 * mode.
 */
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;
using SIGE.Business.QRCode;
using System;

namespace Magic.Models
{
    public class ApiEntregaIncremental
    {
        public string Descricao { get; set; }

        public long DocumentoID { get; set; }

        public long DetalheID { get; set; }

        public long EntregaID { get; set; }

        public DateTime DataDaCompra { get; set; }

        public string ProdutoDescricao { get; set; }

        public decimal Preco { get; set; }

        public int Quantidade { get; set; }

        public int Validade { get; set; }

        public long ProdutoID { get; set; }

        /// <summary>
        /// Not mapped because the value is computed on every read from the ids and global
        /// parameters, never stored.
        /// </summary>
        [NotMapped]
        public string QRCode
        {
            get
            {
                string code = "";

                // The mode picks which id to encode. The delivery QR mode uses EntregaID, while
                // the detail QR and both barcode modes use DetalheID. The mode's integer value is
                // then appended, so EntregaID 123 with a mode valued 4 would give "1234".
                switch (App.Parametros.QuabeLor.ImprimePreVenda)
                {
                    case(ImprimePreVendaTipos.QRCodeConsumoEntrega):
                        code = EntregaID.ToString() + (int)App.Parametros.QuabeLor.ImprimePreVenda;
                        break;
                    case (ImprimePreVendaTipos.QRCodeConsumoDetalheEntrega):
                    case (ImprimePreVendaTipos.BarCodeConsumoEntrega):
                    case (ImprimePreVendaTipos.BarCodeConsumoDetalheEntrega):
                        code = DetalheID.ToString() + (int)App.Parametros.QuabeLor.ImprimePreVenda;
                        break;
                    // Unlisted modes produce an empty string, which is still passed to the
                    // generator below.
                    default:
                        code = "";
                        break;
                }

                return QRCodeAccess.GenerateConsumo(code);
            }
        }
    }
}
