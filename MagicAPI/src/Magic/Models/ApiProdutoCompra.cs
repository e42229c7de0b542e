/*
 * Turns a delivery row into a purchased product line. It copies description, price and quantity
 * and converts validity days into an expiry date counted from the purchase date.
 */
using SIGE.Business.Apps;
using System;

namespace Magic.Models
{
    public class ApiProdutoCompra
    {
        public ApiProdutoCompra() { }

        public ApiProdutoCompra(ApiEntregaIncremental entrega)
        {
           
            Descricao = entrega.ProdutoDescricao;
            Preco = entrega.Preco;
            Quantidade = entrega.Quantidade;

            bool mostraValidade = App.Parametros.QuabeLor.SenhaMostraValidadeProduto;
            int diasMostra = App.Parametros.QuabeLor.SenhaValidadeDias;

            // The row's own validity applies only when display is enabled and the configured days
            // exceed it. With 5 configured days, a row of 3 gives purchase date + 3, while a row
            // of 7 gives + 5.
            if (mostraValidade && diasMostra > entrega.Validade)
                Validade = entrega.DataDaCompra.AddDays(entrega.Validade);
            else
                Validade = entrega.DataDaCompra.AddDays(diasMostra); 
        }

        public string Descricao { get; set; }

        public DateTime Validade { get; set; }

        public decimal Preco { get; set; }

        public int Quantidade { get; set; }
    }
}
