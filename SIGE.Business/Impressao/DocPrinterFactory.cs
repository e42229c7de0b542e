/*
 * Builds the till's printable tickets: a sales document or its second copy, a cash-register
 * closing, a Z report over a date range, and the live register balance. Every ticket starts from
 * Novo, so all share the establishment-name and title header, and amounts are formatted through
 * Valor. Movimentos is the common ledger sum that both the closing and the balance add to the
 * opening value. Current is a shared instance for callers; the helpers are static and keep no
 * state between calls.
 */
using System;
using System.Globalization;
using System.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Impressao
{
    /// <summary>The tickets of the till: a document (or its copy), a cash register period, a Z report, the register's balance.</summary>
    public class DocPrinterFactory
    {
        public static readonly DocPrinterFactory Current = new DocPrinterFactory();

        /// <summary>
        /// Fixed Portuguese culture, so amounts print with comma decimals whatever the server's
        /// culture is.
        /// </summary>
        static readonly CultureInfo Pt = new CultureInfo("pt-PT");

        /// <summary>A new ticket headed by the current establishment's name and <paramref name="titulo"/>.</summary>
        public static Ticket Novo(string titulo)
        {
            var escola = DOEstablecimento.GetAtual();
            return new Ticket().Linha(escola == null ? "" : escola.Nome, true).Linha(titulo, true);
        }

        /// <summary>
        /// Null counts as zero, so null prints "0,00 EUR" and 12.5 prints "12,50 EUR".
        /// </summary>
        public static string Valor(decimal? valor)
        {
            return valor.GetValueOrDefault().ToString("N2", Pt) + " EUR";
        }

        public Ticket GetTicketPrint(DODocumento documento, bool segundaVia)
        {
            var serie = documento.TipoDocumentoSerie;
            // With a series, the title reads "Descricao Serie/Numero", e.g. "Fatura A/12"; without
            // one, only the number. A second copy gets " (2.ª via)" added.
            var ticket = Novo((serie == null ? "" : serie.TipoDocumento.Descricao + " " + serie.Serie + "/") + documento.Numero + (segundaVia ? " (2.ª via)" : ""))
                .Linha(documento.Data.GetValueOrDefault().ToString("dd-MM-yyyy HH:mm"));
            foreach (var linha in documento.DocumentoLinhaDocumentos)
                ticket.Linha(linha.Quant.ToString("0.##", Pt) + " x " + linha.Descricao + "  " + Valor(linha.Preco));
            return ticket.Linha("Total: " + Valor(documento.Total), true);
        }

        public Ticket GetTicketPrint(DOFechoCaixa caixa)
        {
            // A register that is still open is summed up to the database's current time.
            var movimentos = Movimentos(caixa.refPlano, caixa.DataAbertura, caixa.DataFecho ?? App.DB2.Now);
            return Novo("Fecho de caixa")
                .Linha("Abertura: " + caixa.DataAbertura.ToString("dd-MM-yyyy HH:mm") + "  " + Valor(caixa.ValorAbertura))
                .Linha("Movimentos: " + Valor(movimentos))
                .Linha("Fecho: " + (caixa.DataFecho.HasValue ? caixa.DataFecho.Value.ToString("dd-MM-yyyy HH:mm") : "-") + "  "
                       + Valor(caixa.ValorFecho ?? caixa.ValorAbertura + movimentos), true);
        }

        public Ticket GetTicketPrint(DOListagemZ listagem)
        {
            // Both ends of the range are inclusive, and documents with a null total count as zero
            // in the sum.
            var documentos = App.DB2.Query<DODocumento>().Where("Data >= @Inicio and Data <= @Fim")
                .Parameters(new { Inicio = listagem.DataInicio, Fim = listagem.DataFim }).ToList();
            return Novo("Listagem Z")
                .Linha(listagem.DataInicio.ToString("dd-MM-yyyy HH:mm") + " - " + listagem.DataFim.ToString("dd-MM-yyyy HH:mm"))
                .Linha("Documentos: " + documentos.Count)
                .Linha("Total: " + Valor(documentos.Sum(d => d.Total.GetValueOrDefault())), true);
        }

        /// <summary>The open register's balance: its opening value and the movements since (an error line without one).</summary>
        public Ticket GetTicketPrintSaldoCaixa()
        {
            var plano = App.Parametros.Contabilidade.PlanoCaixa;
            var caixa = plano == null ? null : DOFechoCaixa.GetCaixaAberta(plano);
            // With no cash plan configured or no open register, the ticket holds a single message
            // line and no balance.
            if (caixa == null) return Novo("Saldo de caixa").Linha("A caixa não está aberta");
            var agora = App.DB2.Now;
            return Novo("Saldo de caixa").Linha(agora.ToString("dd-MM-yyyy HH:mm"))
                .Linha("Saldo: " + Valor(caixa.ValorAbertura + Movimentos(caixa.refPlano, caixa.DataAbertura, agora)), true);
        }

        public static void MarkPrinted(DODocumento documento)
        {
            // Only the Impresso column of that document's row, found by its ID, is written.
            App.DB2.UpdateProperties<DODocumento>(new { Impresso = true }, documento.ID);
        }

        /// <summary>Debits less credits of the account between two moments.</summary>
        internal static decimal Movimentos(long planoID, DateTime de, DateTime ate)
        {
            // Both moments are inclusive; with no entries in range, coalesce returns 0.
            return App.DB2.Query<DOPlanoCC>().Columns("coalesce(sum(Valor), 0)")
                .Where("refPlano = @Plano and Data >= @De and Data <= @Ate").Parameters(new { Plano = planoID, De = de, Ate = ate }).Scalar<decimal>();
        }
    }
}
