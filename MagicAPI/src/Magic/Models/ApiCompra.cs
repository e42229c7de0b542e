/*
 * Builds a purchase view from incremental delivery rows. The grouping constructor takes
 * description, QR key and date from the group's first row and turns every row into a product line.
 * The single-row constructor wraps one row as a one-product purchase.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Magic.Models
{
    public class ApiCompra
    {
        public ApiCompra() { }

        public ApiCompra(IGrouping<long, ApiEntregaIncremental> entrega)
        {
            Descricao = entrega.First().Descricao;
            ChaveQrCode = entrega.First().QRCode;
            DataDaCompra = entrega.First().DataDaCompra;
            // ID is the grouping key here, whereas the single-row constructor uses DocumentoID.
            // Grouping by anything else gives IDs that differ between the two paths.
            ID = entrega.Key;
            Produtos = entrega.Select(s => new ApiProdutoCompra(s)).ToList();
        }

        public ApiCompra(ApiEntregaIncremental entrega)
        {
          
            Descricao = entrega.Descricao;
            ChaveQrCode = entrega.QRCode;
            DataDaCompra = entrega.DataDaCompra;
            ID = entrega.DocumentoID;
            Produtos = new List<ApiProdutoCompra> { new ApiProdutoCompra(entrega) };
        }

        public long ID { get; set; }

        public string Descricao { get; set; }

        public string ChaveQrCode { get; set; }

        public List<ApiProdutoCompra> Produtos { get; set; }

        public DateTime DataDaCompra { get; set; }

    }
}
