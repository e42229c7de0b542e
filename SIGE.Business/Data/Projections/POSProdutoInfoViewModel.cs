using System.Collections.Generic;
using System.Linq;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A product of a shop page as the users' shop shows it to a user: its code and descriptions, base price (Preco1) and the
    /// user's price (Preco2: its fee band's), picture, state, and the user's accounts it may be paid with.</summary>
    public class POSProdutoInfoViewModel
    {
        public long ProdutoID { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string DescricaoCompleta { get; set; }
        public decimal? Preco1 { get; set; }
        public decimal? Preco2 { get; set; }
        public long? refImagem { get; set; }
        public ProdutoEstadoTipos? EstadoTipo { get; set; }
        public List<UtilizadorContaTipos> DisponivelParaOsTiposDeConta { get; set; }

        public static POSProdutoInfoViewModel GetProdutoInfoViewModel(DOProduto produto, UtilizadorContaTipos tipoConta, DOUtilizador utilizador)
        {
            return new POSProdutoInfoViewModel
            {
                ProdutoID = produto.ID, Codigo = produto.Codigo, Descricao = produto.Descricao, DescricaoCompleta = produto.DescricaoCompleta,
                Preco1 = produto.PrecoBase, Preco2 = produto.GetPrecoSeNaoForRefeicao(utilizador, tipoConta).Preco, refImagem = produto.refImagem,
                EstadoTipo = produto.Estado,
                DisponivelParaOsTiposDeConta = utilizador == null ? new List<UtilizadorContaTipos>()
                    : utilizador.UtilizadorContaUtilizadors.Where(c => c.Tipo.HasValue).Select(c => c.Tipo.Value).Distinct().ToList()
            };
        }
    }
}
