using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>The users as the canteen lists them.</summary>
    public partial class DOUtilizador
    {
        /// <summary>The user's main canteen.</summary>
        public long? refRefeitorio { get; set; }

        /// <summary>The canteens where the user eats: the main one and those of tblUtilizadorRefeitorio.</summary>
        public List<long> Refeitorios
        {
            get
            {
                var ids = App.DB2.FindByReference<DOUtilizadorRefeitorio>("refUtilizador", ID).ToList().Select(r => r.refRefeitorio).ToList();
                if (refRefeitorio.HasValue) ids.Insert(0, refRefeitorio.Value);
                return ids.Distinct().ToList();
            }
        }

        public List<DOUtilizadorConta> UtilizadorContaUtilizadors
        {
            get { return App.DB2.FindByReference<DOUtilizadorConta>("refUtilizador", ID).OrderBy("ContaUtilizadorID").ToList(); }
        }

        /// <summary>
        /// The active users enrolled in the active school year (of the year, class and fee band, when given), with their
        /// latest card (tblCartao), enrolment (tblUtilizadorAnoLectivo), class (turmas), year (tblAno) and fee band (tblEscaloes).
        /// </summary>
        public static BaseQuery<DOUtilizador> GetUtilizadoresActivos(long? anoId, long? turmaId, long? escalaoId)
        {
            var anoLectivo = DOAnoLectivo.GetAnoLectivoActivo();
            var query = App.DB2.Query<DOUtilizador>()
                .InnerJoin<DOUtilizadorAnoLectivo>("tblUtilizadorAnoLectivo.refUtilizador = tblUtilizador.UtilizadorID and tblUtilizadorAnoLectivo.refAnoLectivo = @AnoLectivo")
                .LeftJoin<DOCartao>("tblCartao.CartaoID = (select max(c.CartaoID) from tblCartao c where c.deleted = false and c.refUtilizador = tblUtilizador.UtilizadorID)")
                .LeftJoin<DOTurma>("turmas.TurmaID = tblUtilizadorAnoLectivo.refTurma", "turmas")
                .LeftJoin<DOAno>("tblAno.ID = turmas.refAno")
                .LeftJoin<DOEscaloes>("tblEscaloes.EscalaoID = tblUtilizadorAnoLectivo.refEscalao")
                .Where("tblUtilizador.Estado = @Activo")
                .Parameters(new { AnoLectivo = anoLectivo == null ? 0 : anoLectivo.ID, Activo = (int)UtilizadorEstados.Activo });
            if (anoId > 0) query.Where("turmas.refAno = @AnoID").Parameters(new { AnoID = anoId });
            if (turmaId > 0) query.Where("turmas.TurmaID = @TurmaID").Parameters(new { TurmaID = turmaId });
            if (escalaoId > 0) query.Where("tblUtilizadorAnoLectivo.refEscalao = @EscalaoID").Parameters(new { EscalaoID = escalaoId });
            return query;
        }

        /// <summary>Of those, the ones with a meal booked today and not all eaten (tblRefeicao: one row per meal), at the canteen,
        /// period, shift and of the product, when given.</summary>
        public static BaseQuery<DOUtilizador> GetUtilizadoresActivosComRefeicaoMarcada(long? anoId, long? turmaId, long? escalaoId, long? refeitorioId, long? periodoId,
                                                                                      long? turnoId = null, long? produtoId = null)
        {
            var query = GetUtilizadoresActivos(anoId, turmaId, escalaoId)
                .InnerJoin<DORefeicao>("tblRefeicao.refUtilizador = tblUtilizador.UtilizadorID and tblRefeicao.DataRefeicao >= @Hoje and tblRefeicao.DataRefeicao < @Amanha " +
                                       "and tblRefeicao.RefeicoesConsumidas < tblRefeicao.RefeicoesMarcadas")
                .Parameters(new { Hoje = App.DB2.Now.Date, Amanha = App.DB2.Now.Date.AddDays(1) });
            if (refeitorioId > 0) query.Where("tblRefeicao.refRefeitorio = @RefeitorioID").Parameters(new { RefeitorioID = refeitorioId });
            if (periodoId > 0) query.Where("tblRefeicao.refPeriodo = @PeriodoID").Parameters(new { PeriodoID = periodoId });
            if (turnoId > 0) query.Where("tblRefeicao.refTurno = @TurnoID").Parameters(new { TurnoID = turnoId });
            if (produtoId > 0) query.Where("tblRefeicao.refProduto = @ProdutoID").Parameters(new { ProdutoID = produtoId });
            return query;
        }

        /// <summary>
        /// The active users of the group and class, when given, whose name holds the text or whose card or process number
        /// is the text; with a number, the users whose process (tipo 1) or card (tipo 2) number it is.
        /// </summary>
        public static BaseQuery<DOUtilizador> GetUtilizadoresActivosGrupoTurmaProcessoCartao(long? grupoId, long? turmaId, string texto, int? processoOuCartaoTipo, int? numero)
        {
            var query = GetUtilizadoresActivos(null, turmaId, null);
            if (grupoId > 0)
                query.Where("(tblUtilizador.refUtilizadorGrupo = @GrupoID or tblUtilizador.UtilizadorID in (select refUtilizador from tblUtilizadorGrupos where deleted = false and refUtilizadorGrupo = @GrupoID))")
                     .Parameters(new { GrupoID = grupoId });
            if (!string.IsNullOrWhiteSpace(texto))
                query.Where("(tblUtilizador.Nome ilike @Texto or tblUtilizador.NomeCompleto ilike @Texto or cast(tblCartao.CardNumber as varchar) = @Numero or cast(tblUtilizador.Processo as varchar) = @Numero)")
                     .Parameters(new { Texto = "%" + texto.Trim() + "%", Numero = texto.Trim() });
            if (numero > 0 && processoOuCartaoTipo == 1) query.Where("tblUtilizador.Processo = @Numero2").Parameters(new { Numero2 = (long)numero });
            if (numero > 0 && processoOuCartaoTipo == 2) query.Where("tblCartao.CardNumber = @Numero2").Parameters(new { Numero2 = (long)numero });
            return query;
        }

        /// <summary>The active user of the card with that number, or null.</summary>
        public static DOUtilizador GetUtilizadorActivoByCartao(long cardNumber)
        {
            var cartao = DOCartao.GetByCardNumber(cardNumber);
            var utilizador = cartao == null ? null : cartao.Utilizador;
            return utilizador != null && utilizador.Estado == UtilizadorEstados.Activo ? utilizador : null;
        }

        public static DOUtilizador GetUtilizadorByProcesso(long processo)
        {
            return GetByProcesso(processo);
        }
    }
}
