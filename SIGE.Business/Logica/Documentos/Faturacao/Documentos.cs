using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica.Documentos.Bases;

namespace SIGE.Business.Logica.Documentos.Faturacao
{
    /// <summary>A payment of a sale made with it (mode, amount, the till account it goes into).</summary>
    public class LinhaTesouraria
    {
        public long? refPlano { get; set; }
        public long refModoPagamento { get; set; }
        public decimal Valor { get; set; }
    }

    /// <summary>
    /// A billing document and its rows (tblDocumento): an invoice (TipoDocumentoTipo 1 or 2: <see cref="FaturaSimplificada"/>), a
    /// receipt of an invoice (4: <see cref="Recibo"/>, refDocumentoOrigem the invoice) or an advance receipt (6: <see cref="ReciboAdiantamento"/>).
    /// A receipt credits the customer's ledger account and debits the till's with its total.
    /// </summary>
    public abstract class DocumentBase
    {
        public const int TipoRecibo = 4, TipoAdiantamento = 6;

        public DODocumento DbDocumento { get; internal set; }
        protected readonly List<DODocumentoLinha> Linhas = new List<DODocumentoLinha>();
        /// <summary>The till account a receipt's money goes into.</summary>
        internal DOPlano Caixa;

        /// <summary>The document of a saved row: an invoice, a receipt or an advance; null for another kind.</summary>
        public static DocumentBase FromDbDocument(DODocumento documento)
        {
            if (documento == null) return null;
            switch (documento.TipoDocumentoTipo)
            {
                case 1:
                case 2:
                    return new FaturaSimplificada { DbDocumento = documento };
                case TipoRecibo:
                    return new Recibo { DbDocumento = documento };
                case TipoAdiantamento:
                    return new ReciboAdiantamento { DbDocumento = documento };
                default:
                    return null;
            }
        }

        /// <summary>A row of that amount (the document's total grows by it).</summary>
        public void AddLinhaValor(string descricao, decimal valor)
        {
            Linhas.Add(new DODocumentoLinha { Descricao = descricao, Quant = 1, PrecoUnitario = valor, TotalSemIva = valor, Preco = valor });
            DbDocumento.Total = DbDocumento.Total.GetValueOrDefault() + valor;
        }

        /// <summary>Writes the new document: its number in its series, rows and payments, and the ledger movements. (The callers'
        /// other arguments change nothing here.)</summary>
        public virtual ResultDocumento Save(string observacoes, object opcao2, object opcao3, object opcao4)
        {
            if (DbDocumento.ID > 0) return ResultDocumento.Of(Result.Error<DODocumento>("O documento já foi gravado"));
            using (var scope = App.DB2.GetTransationScope())
            {
                if (DbDocumento.refTipoDocumentoSerie.HasValue) DbDocumento.Numero = DocOperations.ProximoNumero(DbDocumento.refTipoDocumentoSerie.Value);
                var r = App.DB2.Insert(DbDocumento);
                if (!r.Ok) return ResultDocumento.Of(Result.Error<DODocumento>(r.Message));
                foreach (var linha in Linhas)
                {
                    linha.refDocumento = DbDocumento.ID;
                    r = App.DB2.Insert(linha);
                    if (!r.Ok) return ResultDocumento.Of(Result.Error<DODocumento>(r.Message));
                }
                var g = Gravado();
                if (!g.Ok) return ResultDocumento.Of(Result.Error<DODocumento>(g.Message));
                scope.Complete();
            }
            return ResultDocumento.Of(Result.NewOk(DbDocumento));
        }

        /// <summary>What a kind writes besides the document and its rows.</summary>
        protected virtual Result Gravado()
        {
            return Result.NewOk();
        }

        /// <summary>The receipt's movements: the customer's account credited, the till's debited.</summary>
        protected Result MovimentosDeRecibo()
        {
            var entidade = DbDocumento.GetEntidadeFaturacao();
            var valor = DbDocumento.Total.GetValueOrDefault();
            if (entidade != null && entidade.refPlano.HasValue)
            {
                var r = App.DB2.Insert(new DOPlanoCC { refPlano = entidade.refPlano.Value, Valor = -valor, Data = DbDocumento.Data.Value, Descricao = DbDocumento.Descricao, refDocumento = DbDocumento.ID });
                if (!r.Ok) return r;
            }
            if (Caixa != null)
            {
                var r = App.DB2.Insert(new DOPlanoCC { refPlano = Caixa.ID, Valor = valor, Data = DbDocumento.Data.Value, Descricao = DbDocumento.Descricao, refDocumento = DbDocumento.ID });
                if (!r.Ok) return r;
            }
            return Result.NewOk();
        }

        internal static DODocumento Novo(IEntidadeDeFacturacao entidade, int tipo, string nome, long serie, DateTime data)
        {
            var conta = entidade as DOUtilizadorConta;
            var terceiro = entidade as DOTerceiro;
            return new DODocumento
            {
                Data = data, Total = 0, NomeDocumento = nome, Descricao = nome, TipoDocumentoTipo = tipo, Status = DocOperations.Fechado,
                refTipoDocumentoSerie = serie > 0 ? serie : (long?)null, refTerceiro = terceiro == null ? (long?)null : terceiro.ID,
                refUtilizadorConta = conta == null ? (long?)null : conta.ID, refUtilizador = conta == null ? (long?)null : conta.refUtilizador
            };
        }
    }

    /// <summary>An invoice; what it still owes is paid by a receipt.</summary>
    public class FaturaSimplificada : DocumentBase
    {
        /// <summary>A receipt of all the invoice still owes, of the series, into the till; an error when nothing is owed.</summary>
        public ResultDocumento AddRecibo(long serie, DOPlano caixa)
        {
            var porPagar = DbDocumento.GetPorPagar();
            if (porPagar <= 0) return ResultDocumento.Of(Result.Error<DODocumento>("O documento não tem valor por pagar"));
            var recibo = new Recibo { Caixa = caixa };
            recibo.DbDocumento = Novo(DbDocumento.GetEntidadeFaturacao(), TipoRecibo, "Recibo", serie, App.DB2.Now);
            recibo.DbDocumento.refDocumentoOrigem = DbDocumento.ID;
            recibo.AddLinhaValor("Pagamento de " + (DbDocumento.Descricao ?? DbDocumento.NomeDocumento), porPagar);
            return recibo.Save("", null, null, null);
        }
    }

    /// <summary>A receipt and its payments.</summary>
    public class Recibo : DocumentBase
    {
        readonly List<DODocumentoPagamento> pagamentos = new List<DODocumentoPagamento>();

        /// <summary>A payment of the receipt (mode, amount, till account): written with a new receipt; of a saved one, for the caller to save.</summary>
        public DODocumentoPagamento AddPagemento(long modoPagamento, decimal valor, long plano)
        {
            var pagamento = new DODocumentoPagamento { refDocumento = DbDocumento.ID, refModoPagamento = modoPagamento, Valor = valor, refPlano = plano > 0 ? plano : (long?)null };
            if (DbDocumento.ID == 0) pagamentos.Add(pagamento);
            return pagamento;
        }

        protected override Result Gravado()
        {
            foreach (var pagamento in pagamentos)
            {
                pagamento.refDocumento = DbDocumento.ID;
                var r = App.DB2.Insert(pagamento);
                if (!r.Ok) return r;
            }
            return MovimentosDeRecibo();
        }
    }

    /// <summary>A receipt of money received ahead of any invoice: the customer's credit.</summary>
    public class ReciboAdiantamento : Recibo
    {
    }

    /// <summary>Makes new documents.</summary>
    public class DocumentFactory
    {
        public static readonly DocumentFactory Current = new DocumentFactory();

        /// <summary>A new advance receipt to the customer, of the series, into the till, dated; its rows and payments are added before it is saved.</summary>
        public DocumentBase NewReciboAdiantamento(IEntidadeDeFacturacao entidade, DOPlano caixa, long serie, DateTime data)
        {
            return new ReciboAdiantamento { Caixa = caixa, DbDocumento = DocumentBase.Novo(entidade, DocumentBase.TipoAdiantamento, "Recibo de adiantamento", serie, data) };
        }
    }
}
