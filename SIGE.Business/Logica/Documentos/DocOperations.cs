using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Logica.Documentos.Faturacao;

namespace SIGE.Business.Logica.Documentos.Bases
{
    /// <summary>
    /// The documents of the users' accounts and the till: each is a closed document (Status 30) of its kind (TipoDocumentoTipo: 1 a
    /// sale, 9 a top-up, -9 a return of the balance, -1 a credit note, 12 a credit authorisation), with its lines, and a movement of the account's
    /// ledger (tblPlanoCC: a credit is negative, so the balance, credits less debits, grows) and of a counter account (the till's).
    /// </summary>
    public static class DocOperations
    {
        public const int Fechado = 30;

        /// <summary>The kind of a top-up (tblTipoDocumento.Tipo, tblDocumento.TipoDocumentoTipo).</summary>
        public const int TipoDocumentoCarregamento = 9;

        static DODocumento Novo(DOUtilizadorConta conta, int tipo, string nome, decimal total, long? serie)
        {
            return new DODocumento
            {
                Data = DateTime.Now, Total = total, Descricao = nome, NomeDocumento = nome, TipoDocumentoTipo = tipo, Status = Fechado,
                refUtilizadorConta = conta == null ? (long?)null : conta.ID, refUtilizador = conta == null ? (long?)null : conta.refUtilizador,
                refTipoDocumentoSerie = serie > 0 ? serie : null
            };
        }

        /// <summary>Writes the document, its lines, and the movements of the account (valorConta) and of the counter account.</summary>
        static Result<DODocumento> Documento(DODocumento documento, DOUtilizadorConta conta, decimal valorConta, long? planoContrapartida, params DODocumentoLinha[] linhas)
        {
            using (var scope = App.DB2.GetTransationScope())
            {
                var r = App.DB2.Insert(documento);
                if (!r.Ok) return Result.Error<DODocumento>(r.Message);
                foreach (var linha in linhas)
                {
                    linha.refDocumento = documento.ID;
                    r = App.DB2.Insert(linha);
                    if (!r.Ok) return Result.Error<DODocumento>(r.Message);
                }
                if (conta != null && conta.refPlano.HasValue)
                {
                    r = App.DB2.Insert(new DOPlanoCC { refPlano = conta.refPlano.Value, Valor = valorConta, Data = documento.Data.Value, Descricao = documento.Descricao, refDocumento = documento.ID });
                    if (!r.Ok) return Result.Error<DODocumento>(r.Message);
                }
                if (planoContrapartida > 0)
                {
                    r = App.DB2.Insert(new DOPlanoCC { refPlano = planoContrapartida.Value, Valor = -valorConta, Data = documento.Data.Value, Descricao = documento.Descricao, refDocumento = documento.ID });
                    if (!r.Ok) return Result.Error<DODocumento>(r.Message);
                }
                scope.Complete();
            }
            return Result.NewOk(documento);
        }

        /// <summary>Credits the account with the amount as a credit authorisation (document series, counter ledger account).</summary>
        public static Result<DODocumento> AutorizacaoDeCredito(decimal valor, long contaID, long serie, long plano)
        {
            var conta = App.DB2.FindByKey<DOUtilizadorConta>(contaID);
            if (conta == null) return Result.Error<DODocumento>("Conta não encontrada");
            if (valor <= 0) return Result.Error<DODocumento>("Montante inválido");
            return Documento(Novo(conta, 12, "Autorização de crédito", valor, serie), conta, -valor, plano);
        }

        /// <summary>Returns the account's balance (a debit of all of it); no document when it is 0.</summary>
        public static Result<DODocumento> RetornoSaldo(DOUtilizadorConta conta, DateTime data)
        {
            var saldo = conta.GetSaldo();
            if (saldo == 0) return Result.NewOk<DODocumento>(null);
            return Documento(Novo(conta, -9, "Retorno de saldo", saldo, null), conta, saldo, null);
        }

        /// <summary>Tops up the account with the amount.</summary>
        public static Result<DODocumento> Carregamento(decimal valor, DOUtilizadorConta conta)
        {
            if (valor < 0) return Result.Error<DODocumento>("Montante inválido");
            if (valor == 0) return Result.NewOk<DODocumento>(null);
            return Documento(Novo(conta, TipoDocumentoCarregamento, "Carregamento", valor, null), conta, -valor, null);
        }

        /// <summary>
        /// Tops up the user's normal account with <paramref name="valor"/> paid into the open cash register (PlanoCaixa): a
        /// top-up document of the active top-up series (next number), its line, and the ledger lines (the user's account
        /// credited, the till's debited).
        /// </summary>
        public static Result<DODocumento> Carregamento(decimal valor, long? utilizadorID, ModosPagamentoDetailsViewModel pagamento)
        {
            if (valor <= 0) return Result.Error<DODocumento>("Valor a carregar inválido");
            var utilizador = utilizadorID.HasValue ? DOUtilizador.GetById(utilizadorID.Value) : null;
            if (utilizador == null) return Result.Error<DODocumento>("Utilizador não encontrado");
            return Carregamento(valor, utilizador.GetUtilizadorContaNormal(), pagamento, 0, App.Parametros.Contabilidade.PlanoCaixa);
        }

        /// <summary>
        /// Tops up the account with <paramref name="valor"/> paid into the till <paramref name="caixa"/>, which must be open: a
        /// top-up document of the series <paramref name="serie"/> (else the active top-up series), as above. (The callers' last
        /// two arguments change nothing here.)
        /// </summary>
        public static Result<DODocumento> Carregamento(decimal valor, long contaID, ModosPagamentoDetailsViewModel pagamento, long serie, DOPlano caixa,
                                                       object opcao6, bool opcao7)
        {
            if (valor <= 0) return Result.Error<DODocumento>("Valor a carregar inválido");
            return Carregamento(valor, App.DB2.FindByKey<DOUtilizadorConta>(contaID), pagamento, serie, caixa);
        }

        static Result<DODocumento> Carregamento(decimal valor, DOUtilizadorConta conta, ModosPagamentoDetailsViewModel pagamento, long serieID, DOPlano plano)
        {
            if (conta == null || !conta.refPlano.HasValue) return Result.Error<DODocumento>("O utilizador não tem conta");
            if (plano == null) return Result.Error<DODocumento>("Plano de caixa não configurado");
            var caixa = DOFechoCaixa.GetCaixaAberta(plano);
            if (caixa == null) return Result.Error<DODocumento>("A caixa não está aberta");
            var serie = serieID > 0 ? App.DB2.FindByKey<DOTipoDocumentoSerie>(serieID) : App.DB2.Query<DOTipoDocumentoSerie>()
                .InnerJoin<DOTipoDocumento>("tblTipoDocumento.TipoDocumentoID = tblTipoDocumentoSerie.refTipoDocumento and tblTipoDocumento.Tipo = @Tipo")
                .Where("tblTipoDocumentoSerie.Activa = true").Parameters(new { Tipo = TipoDocumentoCarregamento })
                .Columns("tblTipoDocumentoSerie.*").OrderBy("tblTipoDocumentoSerie.ID").FirstOrDefault();
            if (serie == null) return Result.Error<DODocumento>("Sem série de carregamentos ativa");

            var numero = ProximoNumero(serie.ID);
            var documento = Novo(conta, TipoDocumentoCarregamento, "Carregamento " + numero, valor, serie.ID);
            documento.Data = App.DB2.Now;
            documento.Numero = numero;
            documento.refModoPagamento = pagamento == null ? (long?)null : pagamento.TipoPagamentoId;
            documento.refFechoCaixa = caixa.ID;
            return Documento(documento, conta, -valor, plano.ID, new DODocumentoLinha { Descricao = "Carregamento", Quant = 1, Preco = valor });
        }

        /// <summary>The next number of the series.</summary>
        public static long ProximoNumero(long serieID)
        {
            return App.DB2.Query<DODocumento>().Where("refTipoDocumentoSerie = @Serie").Parameters(new { Serie = serieID })
                .Columns("coalesce(max(Numero), 0) + 1").Scalar<long>();
        }

        /// <summary>Credits the user's account with the amount of cancelled meals (a credit note of kind -1).</summary>
        public static Result<DODocumento> AnulacaoRefeicoes(DOUtilizadorConta conta, decimal valor, string descricao)
        {
            if (conta == null || !conta.refPlano.HasValue) return Result.Error<DODocumento>("O utilizador não tem conta");
            if (valor <= 0) return Result.NewOk<DODocumento>(null);
            var documento = Novo(conta, -1, "Anulação de refeições", valor, null);
            documento.Data = App.DB2.Now;
            return Documento(documento, conta, -valor, null, new DODocumentoLinha { Descricao = descricao, Quant = 1, PrecoUnitario = valor, TotalSemIva = valor });
        }

        /// <summary>
        /// An invoice of the products (each must exist) to the customer: a third party (DOTerceiro) or a user's account
        /// (DOUtilizadorConta, whose ledger is debited the total). A line without a price is priced at the product's price for
        /// the user's fee band (else its base price), but for an offer (oferta), which costs nothing. A meal's line (refInfo)
        /// books the meal for the account's user on its day, canteen and period, the line being its voucher
        /// (tblRefeicaoHistorico). The sale is of the entity <paramref name="refEntidade"/> when given; the payments given
        /// (<paramref name="linhasTesouraria"/>: mode, amount, till account) are recorded with it and move the till's account.
        /// The callers' other options of a sale (arguments 3 to 16, 18 to 22 and 25 to 28) change nothing here.
        /// </summary>
        public static ResultDocumento Venda(object entidade, List<ItemVendaIV> produtos, object opcao3 = null, string observacoes = "", bool opcao5 = false,
                                            object opcao6 = null, object opcao7 = null, bool? opcao8 = null, bool opcao9 = false, object opcao10 = null,
                                            bool opcao11 = false, object opcao12 = null, bool opcao13 = false, bool opcao14 = false, object opcao15 = null,
                                            bool opcao16 = false, bool oferta = false, object opcao18 = null, object opcao19 = null,
                                            bool opcao20 = false, bool opcao21 = false, bool opcao22 = false, List<LinhaTesouraria> linhasTesouraria = null,
                                            long? refEntidade = null, object opcao25 = null, bool isPortal = false, object opcao27 = null, bool opcao28 = false)
        {
            var terceiro = entidade as DOTerceiro;
            var conta = entidade as DOUtilizadorConta;
            if (terceiro == null && conta == null) return ResultDocumento.Of(Result.Error<DODocumento>("Cliente não encontrado"));
            var utilizador = conta == null ? null : DOUtilizador.GetById(conta.refUtilizador);
            decimal total = 0;
            var linhas = new List<DODocumentoLinha>();
            foreach (var item in produtos)
            {
                var produto = App.DB2.FindByKey<DOProduto>(item.id);
                if (produto == null) return ResultDocumento.Of(Result.Error<DODocumento>("Produto " + item.id + " não existe"));
                var precoUnitario = oferta ? 0 : item.price == 0 && !item.canChangePrice ? Preco(produto, utilizador) : item.pricePerUnit;
                var preco = oferta ? 0 : item.price == 0 && !item.canChangePrice ? precoUnitario * item.quantity : item.price;
                linhas.Add(new DODocumentoLinha { refProduto = produto.ID, Descricao = item.name ?? produto.Descricao, Quant = item.quantity, PrecoUnitario = precoUnitario, TotalSemIva = preco, Preco = preco });
                total += preco;
            }
            var documento = new DODocumento
            {
                Data = DateTime.Now, Total = total, Descricao = terceiro != null ? terceiro.Nome : utilizador == null ? "" : utilizador.Nome, NomeDocumento = "Fatura",
                TipoDocumentoTipo = 1, Status = Fechado, refTerceiro = terceiro == null ? (long?)null : terceiro.ID,
                refUtilizadorConta = conta == null ? (long?)null : conta.ID, refUtilizador = conta == null ? (long?)null : conta.refUtilizador,
                refEntidade = refEntidade
            };
            using (var scope = App.DB2.GetTransationScope())
            {
                var r = Documento(documento, conta, total, null, linhas.ToArray());
                if (!r.Ok) return ResultDocumento.Of(r);
                foreach (var linha in linhasTesouraria ?? new List<LinhaTesouraria>())
                {
                    var p = Pagamento(documento, linha);
                    if (!p.Ok) return ResultDocumento.Of(Result.Error<DODocumento>(p.Message));
                }
                for (int i = 0; i < produtos.Count; i++)
                {
                    var refInfo = produtos[i].refInfo;
                    if (refInfo == null || utilizador == null) continue;
                    var refeicao = new DORefeicao
                    {
                        refUtilizador = utilizador.ID, DataRefeicao = refInfo.data.Date, refRefeitorio = refInfo.refeitorioId, refPeriodo = refInfo.periodoId,
                        refProduto = produtos[i].id, RefeicoesMarcadas = (int)produtos[i].quantity, CustoRefeicao = linhas[i].PrecoUnitario
                    };
                    var m = App.DB2.Insert(refeicao);
                    if (m.Ok) m = App.DB2.Insert(new DORefeicaoHistorico { refRefeicao = refeicao.ID, refDocumentoLinha = linhas[i].ID, refRefeitorio = refInfo.refeitorioId, Data = App.DB2.Now, Quantidade = refeicao.RefeicoesMarcadas });
                    if (!m.Ok) return ResultDocumento.Of(Result.Error<DODocumento>(m.Message));
                }
                scope.Complete();
            }
            return ResultDocumento.Of(Result.NewOk(documento));
        }

        /// <summary>The document's payment (mode, amount, till account) recorded with it; the till's ledger account debited the amount,
        /// as a top-up's cash is.</summary>
        public static Result<long> Pagamento(DODocumento documento, LinhaTesouraria linha)
        {
            var p = App.DB2.Insert(new DODocumentoPagamento { refDocumento = documento.ID, refModoPagamento = linha.refModoPagamento, Valor = linha.Valor, refPlano = linha.refPlano });
            if (p.Ok && linha.refPlano.HasValue)
                p = App.DB2.Insert(new DOPlanoCC { refPlano = linha.refPlano.Value, Valor = linha.Valor, Data = documento.Data.Value, Descricao = documento.Descricao, refDocumento = documento.ID });
            return p;
        }

        /// <summary>The kind of an order (tblDocumento.TipoDocumentoTipo): it moves no account.</summary>
        public const int TipoDocumentoEncomenda = 20;

        /// <summary>An order of the products (each must exist; a quantity above 0) by the customer: a document of its lines at the
        /// products' prices for the user (an account's), which moves no account until it is invoiced.</summary>
        public static ResultDocumento Encomenda(IEntidadeDeFacturacao entidade, List<ItemEncomendaIV> produtos, string observacoes)
        {
            var conta = entidade as DOUtilizadorConta;
            var terceiro = entidade as DOTerceiro;
            if (conta == null && terceiro == null) return ResultDocumento.Of(Result.Error<DODocumento>("Cliente não encontrado"));
            if (produtos == null || produtos.Count == 0) return ResultDocumento.Of(Result.Error<DODocumento>("A encomenda não tem produtos"));
            var utilizador = conta == null ? null : DOUtilizador.GetById(conta.refUtilizador);
            var linhas = new List<DODocumentoLinha>();
            foreach (var item in produtos)
            {
                var produto = App.DB2.FindByKey<DOProduto>(item.ProdutoID);
                if (produto == null) return ResultDocumento.Of(Result.Error<DODocumento>("Produto " + item.ProdutoID + " não existe"));
                if (item.Quantity <= 0) return ResultDocumento.Of(Result.Error<DODocumento>("Quantidade inválida"));
                var preco = Preco(produto, utilizador);
                linhas.Add(new DODocumentoLinha { refProduto = produto.ID, Descricao = produto.Descricao, Quant = item.Quantity, PrecoUnitario = preco, TotalSemIva = preco * item.Quantity, Preco = preco * item.Quantity });
            }
            var documento = new DODocumento
            {
                Data = App.DB2.Now, Total = linhas.Sum(l => l.Preco), Descricao = observacoes, NomeDocumento = "Encomenda", TipoDocumentoTipo = TipoDocumentoEncomenda,
                Status = Fechado, refTerceiro = terceiro == null ? (long?)null : terceiro.ID, refUtilizadorConta = conta == null ? (long?)null : conta.ID,
                refUtilizador = conta == null ? (long?)null : conta.refUtilizador
            };
            return ResultDocumento.Of(Documento(documento, null, 0, null, linhas.ToArray()));
        }

        /// <summary>The product's price for the user's fee band in the active school year, else its base price.</summary>
        static decimal Preco(DOProduto produto, DOUtilizador utilizador)
        {
            var matricula = utilizador == null ? null : utilizador.UtilizadorAnoLetivo;
            var escalao = matricula == null || !matricula.refEscalao.HasValue ? null
                : App.DB2.Query<DOProdutoEscalao>().Where("refProduto = @Produto and refEscalao = @Escalao").Parameters(new { Produto = produto.ID, Escalao = matricula.refEscalao.Value }).FirstOrDefault();
            return escalao != null ? escalao.Preco : produto.PrecoBase;
        }
    }
}
