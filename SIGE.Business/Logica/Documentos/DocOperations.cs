using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;

namespace SIGE.Business.Logica.Documentos
{
    /// <summary>The documents of the users' accounts and the till.</summary>
    public static class DocOperations
    {
        /// <summary>The kind of a top-up (tblTipoDocumento.Tipo, tblDocumento.TipoDocumentoTipo).</summary>
        public const int TipoDocumentoCarregamento = 9;

        /// <summary>
        /// Tops up the user's normal account with <paramref name="valor"/> paid into the open cash register (PlanoCaixa): a
        /// top-up document of the active top-up series (next number; its total negative, a payment), its line, and the
        /// ledger lines (the user's account credited, the till's debited). Run it in the caller's transaction.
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

            var agora = App.DB2.Now;
            var numero = App.DB2.Query<DODocumento>().Where("refTipoDocumentoSerie = @Serie").Parameters(new { Serie = serie.ID })
                .Columns("coalesce(max(Numero), 0) + 1").Scalar<long>();
            var documento = new DODocumento
            {
                Data = agora,
                Descricao = "Carregamento " + numero,
                Total = -valor,
                TipoDocumentoTipo = TipoDocumentoCarregamento,
                Numero = numero,
                refTipoDocumentoSerie = serie.ID,
                refUtilizador = utilizador.ID,
                refUtilizadorConta = conta.ID,
                refModoPagamento = pagamento == null ? (long?)null : pagamento.TipoPagamentoId,
                refFechoCaixa = caixa.ID
            };
            var inserted = App.DB2.Insert(documento);
            if (!inserted.Ok) return Result.Error<DODocumento>(inserted.Message);
            var steps = new[]
            {
                App.DB2.Insert(new DODocumentoLinha { refDocumento = documento.ID, Descricao = "Carregamento", Quant = 1, Preco = -valor }),
                App.DB2.Insert(new DOPlanoCC { refPlano = conta.refPlano.Value, Data = agora, Descricao = documento.Descricao, Valor = -valor }),
                App.DB2.Insert(new DOPlanoCC { refPlano = plano.ID, Data = agora, Descricao = documento.Descricao, Valor = valor })
            };
            foreach (var step in steps)
                if (!step.Ok) return Result.Error<DODocumento>(step.Message);
            return Result.NewOk(documento);
        }
    }
}
