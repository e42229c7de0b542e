using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;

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
            var conta = utilizador.GetUtilizadorContaNormal();
            if (conta == null || !conta.refPlano.HasValue) return Result.Error<DODocumento>("O utilizador não tem conta");
            var plano = App.Parametros.Contabilidade.PlanoCaixa;
            if (plano == null) return Result.Error<DODocumento>("Plano de caixa não configurado");
            var caixa = DOFechoCaixa.GetCaixaAberta(plano);
            if (caixa == null) return Result.Error<DODocumento>("A caixa não está aberta");
            var serie = App.DB2.Query<DOTipoDocumentoSerie>()
                .InnerJoin<DOTipoDocumento>("tblTipoDocumento.TipoDocumentoID = tblTipoDocumentoSerie.refTipoDocumento and tblTipoDocumento.Tipo = @Tipo")
                .Where("tblTipoDocumentoSerie.Activa = true").Parameters(new { Tipo = TipoDocumentoCarregamento })
                .Columns("tblTipoDocumentoSerie.*").OrderBy("tblTipoDocumentoSerie.ID").FirstOrDefault();
            if (serie == null) return Result.Error<DODocumento>("Sem série de carregamentos ativa");

            var numero = App.DB2.Query<DODocumento>().Where("refTipoDocumentoSerie = @Serie").Parameters(new { Serie = serie.ID })
                .Columns("coalesce(max(Numero), 0) + 1").Scalar<long>();
            var documento = Novo(conta, TipoDocumentoCarregamento, "Carregamento " + numero, valor, serie.ID);
            documento.Data = App.DB2.Now;
            documento.Numero = numero;
            documento.refModoPagamento = pagamento == null ? (long?)null : pagamento.TipoPagamentoId;
            documento.refFechoCaixa = caixa.ID;
            return Documento(documento, conta, -valor, plano.ID, new DODocumentoLinha { Descricao = "Carregamento", Quant = 1, Preco = valor });
        }

        /// <summary>
        /// A sale of the products paid from the user's account (the kiosk's and point of sale's sale by card): the account is
        /// debited with the total; refused when the account's balance does not cover it.
        /// </summary>
        public static ResultDocumento Venda(DOUtilizadorConta conta, List<ItemVendaIV> produtos)
        {
            if (conta == null || !conta.refPlano.HasValue) return ResultDocumento.Of(Result.Error<DODocumento>("O utilizador não tem conta"));
            if (produtos == null || produtos.Count == 0) return ResultDocumento.Of(Result.Error<DODocumento>("Sem produtos"));
            var linhas = new List<DODocumentoLinha>();
            foreach (var item in produtos)
            {
                var produto = App.DB2.FindByKey<DOProduto>(item.id);
                if (produto == null) return ResultDocumento.Of(Result.Error<DODocumento>("Produto " + item.id + " não existe"));
                linhas.Add(new DODocumentoLinha { refProduto = produto.ID, Descricao = item.name ?? produto.Descricao, Quant = item.quantity, PrecoUnitario = item.pricePerUnit, TotalSemIva = item.price, Total2SemIva = item.price2 });
            }
            var total = linhas.Sum(l => l.TotalSemIva);
            if (conta.GetSaldo() < total) return ResultDocumento.Of(Result.Error<DODocumento>("Saldo insuficiente"));
            var documento = Novo(conta, 1, "Venda", total, null);
            documento.Data = App.DB2.Now;
            return ResultDocumento.Of(Documento(documento, conta, total, null, linhas.ToArray()));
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

        /// <summary>An invoice to the customer of the products (each must exist).</summary>
        public static ResultDocumento Venda(DOTerceiro terceiro, List<ItemVendaIV> produtos)
        {
            decimal total = 0;
            var linhas = new List<DODocumentoLinha>();
            foreach (var item in produtos)
            {
                var produto = App.DB2.FindByKey<DOProduto>(item.id);
                if (produto == null) return ResultDocumento.Of(Result.Error<DODocumento>("Produto " + item.id + " não existe"));
                linhas.Add(new DODocumentoLinha { refProduto = produto.ID, Descricao = produto.Descricao, Quant = item.quantity, PrecoUnitario = item.pricePerUnit, TotalSemIva = item.price });
                total += item.price;
            }
            var documento = new DODocumento { Data = DateTime.Now, Total = total, Descricao = terceiro.Nome, NomeDocumento = "Fatura", TipoDocumentoTipo = 1, Status = Fechado, refTerceiro = terceiro.ID };
            return ResultDocumento.Of(Documento(documento, null, 0, null, linhas.ToArray()));
        }
    }
}
