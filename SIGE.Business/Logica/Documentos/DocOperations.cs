using System;
using System.Collections.Generic;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Documentos.Bases
{
    /// <summary>
    /// The documents that move a user's balance: each is a closed document (Status 30) of its kind (TipoDocumentoTipo: 1 a sale,
    /// 9 a top-up, -9 a return of the balance, 12 a credit authorisation) and a movement of the account's ledger (tblPlanoCC:
    /// a credit is negative, so the balance, credits less debits, grows).
    /// </summary>
    public static class DocOperations
    {
        public const int Fechado = 30;

        static Result<DODocumento> Documento(DOUtilizadorConta conta, int tipo, string nome, decimal total, decimal valorConta, long? serie, long? planoContrapartida)
        {
            var documento = new DODocumento
            {
                Data = DateTime.Now, Total = total, Descricao = nome, NomeDocumento = nome, TipoDocumentoTipo = tipo, Status = Fechado,
                refUtilizadorConta = conta == null ? (long?)null : conta.ID, refUtilizador = conta == null ? (long?)null : conta.refUtilizador,
                refTipoDocumentoSerie = serie > 0 ? serie : null
            };
            using (var scope = App.DB2.GetTransationScope())
            {
                var r = App.DB2.Insert(documento);
                if (!r.Ok) return Result.Error<DODocumento>(r.Message);
                if (conta != null && conta.refPlano.HasValue)
                {
                    r = App.DB2.Insert(new DOPlanoCC { refPlano = conta.refPlano.Value, Valor = valorConta, Data = documento.Data.Value, Descricao = nome, refDocumento = documento.ID });
                    if (!r.Ok) return Result.Error<DODocumento>(r.Message);
                }
                if (planoContrapartida > 0)
                {
                    r = App.DB2.Insert(new DOPlanoCC { refPlano = planoContrapartida.Value, Valor = -valorConta, Data = documento.Data.Value, Descricao = nome, refDocumento = documento.ID });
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
            return Documento(conta, 12, "Autorização de crédito", valor, -valor, serie, plano);
        }

        /// <summary>Returns the account's balance (a debit of all of it); no document when it is 0.</summary>
        public static Result<DODocumento> RetornoSaldo(DOUtilizadorConta conta, DateTime data)
        {
            var saldo = conta.GetSaldo();
            if (saldo == 0) return Result.NewOk<DODocumento>(null);
            return Documento(conta, -9, "Retorno de saldo", saldo, saldo, null, null);
        }

        /// <summary>Tops up the account with the amount.</summary>
        public static Result<DODocumento> Carregamento(decimal valor, DOUtilizadorConta conta)
        {
            if (valor < 0) return Result.Error<DODocumento>("Montante inválido");
            if (valor == 0) return Result.NewOk<DODocumento>(null);
            return Documento(conta, 9, "Carregamento", valor, -valor, null, null);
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
            using (var scope = App.DB2.GetTransationScope())
            {
                var documento = new DODocumento { Data = DateTime.Now, Total = total, Descricao = terceiro.Nome, NomeDocumento = "Fatura", TipoDocumentoTipo = 1, Status = Fechado, refTerceiro = terceiro.ID };
                var r = App.DB2.Insert(documento);
                if (!r.Ok) return ResultDocumento.Of(Result.Error<DODocumento>(r.Message));
                foreach (var linha in linhas)
                {
                    linha.refDocumento = documento.ID;
                    r = App.DB2.Insert(linha);
                    if (!r.Ok) return ResultDocumento.Of(Result.Error<DODocumento>(r.Message));
                }
                scope.Complete();
                return ResultDocumento.Of(Result.NewOk(documento));
            }
        }
    }
}
