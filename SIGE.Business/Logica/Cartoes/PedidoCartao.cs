/*
 * Produces the card printer's file for one card request as an in-memory ZIP. It reads the request,
 * its configuration (defaults when none exist), the user and their active card. It writes a
 * one-row CSV with a header and, when configured, adds the user's photo. The caller receives the
 * stream rewound to the start and is responsible for disposing it.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Cartoes
{
    public static class PedidoCartao
    {
        /// <summary>The card printer's file of a request: a ZIP with pedido.csv (the card's data, the name shortened as configured) and,
        /// when the configuration asks for it, the user's photo (foto.jpg).</summary>
        public static Stream GeraFicheiro(long cartaoPedidoID)
        {
            var pedido = App.DB2.FindByKey<DOCartaoPedido>(cartaoPedidoID);
            // A request without a configuration uses a default one, which means no name limit
            // unless its default says so and a photo only if ImprimirFotografia defaults to true.
            var configuracao = App.DB2.FindByReference<DOCartaoPedidoConfiguracao>("refCartaoPedido", cartaoPedidoID).FirstOrDefault() ?? new DOCartaoPedidoConfiguracao();
            var utilizador = pedido.refUtilizador.HasValue ? DOUtilizador.GetById(pedido.refUtilizador.Value) : null;
            var cartao = utilizador == null ? null : utilizador.CartaoAtivo;
            var nome = utilizador == null ? "" : utilizador.Nome ?? "";
            // Names are cut, not rejected: with a limit of 20, a 30-character name keeps its first
            // 20 characters, and a limit of 0 or less means no cut.
            if (configuracao.NomeMaxCaracteres > 0 && nome.Length > configuracao.NomeMaxCaracteres) nome = nome.Substring(0, configuracao.NomeMaxCaracteres);
            var memoria = new MemoryStream();
            // leaveOpen is true so that disposing the archive, which writes the ZIP directory,
            // does not close the memory stream returned below.
            using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("pedido.csv").Open(), Encoding.UTF8))
                {
                    writer.WriteLine("Pedido;Nome;Processo;NumeroCartao;Serial");
                    // Null values join as empty fields. A semicolon inside the name is not escaped
                    // and would shift the CSV columns.
                    writer.WriteLine(string.Join(";", cartaoPedidoID, nome, utilizador == null ? null : utilizador.Processo,
                                                 cartao == null ? null : cartao.CardNumber, cartao == null ? null : cartao.Serial));
                }
                var imagem = configuracao.ImprimirFotografia && utilizador != null && utilizador.refImagem.HasValue ? App.DB2.FindByKey<DOImagem>(utilizador.refImagem.Value) : null;
                // A photo is added only when it is configured, the user has an image reference,
                // and the image has data; otherwise the ZIP holds only the CSV.
                if (imagem != null && imagem.Imagem != null)
                    using (var foto = zip.CreateEntry("foto.jpg").Open())
                        foto.Write(imagem.Imagem, 0, imagem.Imagem.Length);
            }
            // Rewinds so the caller reads from the first byte instead of the end.
            memoria.Position = 0;
            return memoria;
        }
    }
}
