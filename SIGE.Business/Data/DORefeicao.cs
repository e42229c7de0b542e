using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Logica.Refeicoes;

namespace SIGE.Business.Data
{
    /// <summary>A booked meal of a user: a product on a day, period and canteen; consumed as it is served.</summary>
    [Table("tblRefeicao")]
    public class DORefeicao : DataObject
    {
        public long? refUtilizador { get; set; }
        public long? refProduto { get; set; }
        public long? refPeriodo { get; set; }
        /// <summary>The shift (of the period) the meal is booked in.</summary>
        public long? refTurno { get; set; }
        public long? refRefeitorio { get; set; }
        public long? refRefeicaoHistorico { get; set; }
        public long? refEscalao { get; set; }
        public DateTime? DataRefeicao { get; set; }
        public string Restricoes { get; set; }
        public int RefeicoesMarcadas { get; set; }
        public int RefeicoesConsumidas { get; set; }
        public decimal CustoRefeicao { get; set; }
        public decimal ValorMulta { get; set; }
        public bool IsMulta { get; set; }
        /// <summary>The components (products) the user chose of the menu booked (MenuMeals).</summary>
        public long? refSopa { get; set; }
        public long? refPrato { get; set; }
        public long? refSalada { get; set; }
        public long? refSobremesa { get; set; }

        public DOProduto Produto
        {
            get { return refProduto.HasValue ? App.DB2.FindByKey<DOProduto>(refProduto.Value) : null; }
        }

        /// <summary>The booked meals from <paramref name="dataInicio"/> to <paramref name="dataFim"/> (days), narrowed to a user,
        /// canteen, product, period and fee band where given.</summary>
        public static BaseQuery<DORefeicao> GetRefeicoes(DateTime dataInicio, DateTime dataFim, DOUtilizador utilizador = null, DORefeitorio refeitorio = null,
                                                         DOProduto produto = null, DOProdPeriodo periodo = null, DOEscaloes escalao = null)
        {
            var query = App.DB2.Query<DORefeicao>().Where("tblRefeicao.DataRefeicao >= @Inicio and tblRefeicao.DataRefeicao < @Fim")
                .Parameters(new { Inicio = dataInicio.Date, Fim = dataFim.Date.AddDays(1) });
            if (utilizador != null) query.Where("tblRefeicao.refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizador.ID });
            if (refeitorio != null) query.Where("tblRefeicao.refRefeitorio = @Refeitorio").Parameters(new { Refeitorio = refeitorio.ID });
            if (produto != null) query.Where("tblRefeicao.refProduto = @Produto").Parameters(new { Produto = produto.ID });
            if (periodo != null) query.Where("tblRefeicao.refPeriodo = @Periodo").Parameters(new { Periodo = periodo.ID });
            if (escalao != null) query.Where("tblRefeicao.refEscalao = @Escalao").Parameters(new { Escalao = escalao.ID });
            return query;
        }

        /// <summary>Serves <paramref name="quantidade"/> of the booked meal, recorded in its history at the canteen; refused when
        /// fewer are left to serve.</summary>
        public static Result ConsomeRefeicao(DORefeicao refeicao, int quantidade, DOProdTurno turno, DOUtilizador utilizador)
        {
            if (refeicao.RefeicoesConsumidas + quantidade > refeicao.RefeicoesMarcadas)
                return Result.Error("Refeição já consumida!");
            refeicao.RefeicoesConsumidas += quantidade;
            var r = App.DB2.UpdateProperties<DORefeicao>(new { refeicao.RefeicoesConsumidas }, refeicao.ID);
            if (r.Ok) r = App.DB2.Insert(new DORefeicaoHistorico { refRefeicao = refeicao.ID, refRefeitorio = refeicao.refRefeitorio, Data = App.DB2.Now, Quantidade = quantidade });
            return r.Ok ? Result.NewOk(refeicao) : r;
        }

        /// <summary>Serves one of the booked meal of that ID.</summary>
        public static Result ConsomeRefeicao(long refeicaoID)
        {
            var refeicao = App.DB2.FindByKey<DORefeicao>(refeicaoID);
            if (refeicao == null) return Result.Error("Refeição não encontrada");
            var r = ConsomeRefeicao(refeicao, 1, null, null);
            return r.Ok ? Result.NewOk(refeicao, "Refeição consumida") : r;
        }

        /// <summary>What a canteen screen shows of the user (class and fee band of the active school year) and the meal (its
        /// product and restrictions, when given): granted or not, and why.</summary>
        public static RefeicaoResult FillInCardRefeicao(DORefeicao refeicao, DOUtilizador utilizador, bool granted, string reason = null)
        {
            long numero;
            var produto = refeicao == null ? null : refeicao.Produto;
            var matricula = utilizador.UtilizadorAnoLetivo;
            var turma = matricula == null || !matricula.refTurma.HasValue ? null : App.DB2.FindByKey<DOTurma>(matricula.refTurma.Value);
            var escalao = matricula == null || !matricula.refEscalao.HasValue ? null : App.DB2.FindByKey<DOEscaloes>(matricula.refEscalao.Value);
            return new RefeicaoResult
            {
                dateAccess = App.DB2.Now,
                userId = utilizador.ID,
                processNumber = utilizador.Processo,
                name = utilizador.Nome,
                number = long.TryParse(utilizador.CardNumber, out numero) ? numero : 0,
                cardNumber = utilizador.CardNumber,
                className = turma == null ? null : turma.Nome,
                escalao = escalao == null ? null : escalao.Nome,
                imageUrl = utilizador.refImagem > 0 ? "../Imagem/View/" + utilizador.refImagem : "../../Content/images/utilizador_foto_desconhecido_padding.svg",
                product = produto == null ? "" : produto.Descricao,
                temRestricoes = refeicao != null && !string.IsNullOrEmpty(refeicao.Restricoes),
                granted = granted,
                reason = reason
            };
        }

        public static RefeicaoResult FillInCardRefeicao(DORefeicao refeicao, DOUtilizador utilizador, Result resultado)
        {
            return FillInCardRefeicao(refeicao, utilizador, resultado.Ok, resultado.Message);
        }

        /// <summary>The meals of the product booked for the day's period (at the canteen, when given).</summary>
        public static int CountRefeicoesMarcadas(DateTime data, DOProdPeriodo periodo, DOProduto produto, long? refeitorioID)
        {
            return Soma("RefeicoesMarcadas", data, periodo, produto, refeitorioID);
        }

        /// <summary>Of those, the meals eaten.</summary>
        public static int CountRefeicoesConsumidas(DateTime data, DOProdPeriodo periodo, DOProduto produto, long? refeitorioID)
        {
            return Soma("RefeicoesConsumidas", data, periodo, produto, refeitorioID);
        }

        private static int Soma(string coluna, DateTime data, DOProdPeriodo periodo, DOProduto produto, long? refeitorioID)
        {
            var query = App.DB2.Query<DORefeicao>().Columns("coalesce(sum(" + coluna + "), 0)")
                .Where("cast(DataRefeicao as date) = cast(@Data as date) and refPeriodo = @Periodo and refProduto = @Produto")
                .Parameters(new { Data = data, Periodo = periodo.ID, Produto = produto.ID });
            if (refeitorioID.HasValue) query.Where("refRefeitorio = @Refeitorio").Parameters(new { Refeitorio = refeitorioID.Value });
            return query.Scalar<int>();
        }
    }
}
