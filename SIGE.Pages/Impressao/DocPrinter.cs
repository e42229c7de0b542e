using QuabeLor.Core.Utils;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Impressao;
using SIGE.Business.SignalR;

namespace SIGE.Pages
{
    /// <summary>
    /// The till's tickets that are not the document itself, printed by the hardware service of the request's workstation
    /// (on the printer PrinterDefaultName; without one, the server's own, as its service joins in lower case): meal vouchers
    /// (senhas) and a table's bill.
    /// </summary>
    public static class DocPrinter
    {
        /// <summary>One voucher per line of the document.</summary>
        public static void PrintSenha(DODocumento documento)
        {
            foreach (var linha in documento.DocumentoLinhaDocumentos)
                Imprime(DocPrinterFactory.Novo("Senha").Linha(linha.Quant.ToString("0.##") + " x " + linha.Descricao, true)
                    .Linha(documento.Data.GetValueOrDefault().ToString("dd-MM-yyyy HH:mm")));
        }

        /// <summary>The voucher of the meal the document's line sold: its day.</summary>
        public static void PrintSenhaRefeicao(DODocumento documento, DORefeicaoHistorico senha)
        {
            var refeicao = senha.Refeicao;
            Imprime(DocPrinterFactory.Novo("Senha de refeição").Linha(refeicao == null ? "" : refeicao.DataRefeicao.GetValueOrDefault().ToString("dd-MM-yyyy"), true)
                .Linha("Documento " + documento.Numero));
        }

        /// <summary>The bill of the table's document so far.</summary>
        public static void PrintConsultaDeMesa(DODocumento documento)
        {
            var ticket = DocPrinterFactory.Current.GetTicketPrint(documento, false);
            Imprime(ticket.Linha("Consulta de mesa - não serve de recibo"));
        }

        /// <summary>The document's ticket.</summary>
        public static void Print(DODocumento documento)
        {
            Imprime(DocPrinterFactory.Current.GetTicketPrint(documento, false));
        }

        /// <summary>The kitchen's preparation slip of take-away orders: each product and how many, for the day.</summary>
        public static void PrintSenhaPreparacao(System.Collections.Generic.List<DOTakeawayEncomendas> encomendas)
        {
            if (encomendas == null || encomendas.Count == 0) return;
            var ticket = DocPrinterFactory.Novo("Take-away - preparação");
            foreach (var encomenda in encomendas)
                ticket.Linha(encomenda.Quantidade.ToString("0.##") + " x " + encomenda.Descricao, true);
            Imprime(ticket.Linha(encomendas[0].Data.ToString("dd-MM-yyyy")));
        }

        static void Imprime(Ticket ticket)
        {
            HardwareHubInvoker.Instance.PrintTextTicketPosto(string.IsNullOrEmpty(App.HostName) ? SystemUtils.GetHostName().ToLowerInvariant() : App.HostName,
                App.Parametros.QuabeLor.PrinterDefaultName, 1, ticket.GetDocString());
        }
    }
}
