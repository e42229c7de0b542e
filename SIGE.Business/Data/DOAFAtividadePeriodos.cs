/*
 * Maps an activity's periods and builds the queries that set them against one user's requests.
 * Request rows come from tblAFAtividadeInscricaoPeriodos, reached through tblAFAtividadeInscricao
 * filtered by the user's refUtilizador. One query lists every period of the activity with a
 * Selected flag and the request's state. The others go through Pedidos and keep only the periods
 * the user asked for, narrowed by a test on the state. All of them return unexecuted queries that
 * the caller can refine or run.
 */
using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A period of an activity (from DiaInicio to DiaFim), in its order.</summary>
    [Table("tblAFAtividadePeriodos")]
    public class DOAFAtividadePeriodos : DataObject
    {
        public long refAFAtividade { get; set; }
        public string Nome { get; set; }
        public DateTime? DiaInicio { get; set; }
        public DateTime? DiaFim { get; set; }
        public int Ordem { get; set; }

        /// <summary>The activity's periods, each selected (with its state) when the user's enrolment asks for it.</summary>
        public static BaseQuery<DOAFAtividadePeriodos> GetByAtividadeAndUtilizadorWithSelected(long atividadeID, long utilizadorID)
        {
            // pedidos lists the period and state of each request made by any enrolment of the
            // user. It sets no parameters of its own, so @Utilizador is bound by the outer query's
            // Parameters call.
            var pedidos = App.DB2.Query<DOAFAtividadeInscricaoPeriodos>()
                .InnerJoin<DOAFAtividadeInscricao>("tblAFAtividadeInscricao.ID = tblAFAtividadeInscricaoPeriodos.refAFAtividadeInscricao and tblAFAtividadeInscricao.refUtilizador = @Utilizador")
                .Columns("tblAFAtividadeInscricaoPeriodos.refAFAtividadePeriodos", "tblAFAtividadeInscricaoPeriodos.Estado");
            // The left join keeps periods nobody asked for; their pedidos columns are null, so
            // Estado is null and Selected is false.
            return App.DB2.Query<DOAFAtividadePeriodos>()
                .LeftJoin(pedidos, "pedidos", "pedidos.refAFAtividadePeriodos = tblAFAtividadePeriodos.ID")
                .Where("tblAFAtividadePeriodos.refAFAtividade = @Atividade").Parameters(new { Atividade = atividadeID, Utilizador = utilizadorID })
                .Columns("tblAFAtividadePeriodos.ID", "tblAFAtividadePeriodos.Nome", "tblAFAtividadePeriodos.Ordem", "tblAFAtividadePeriodos.refAFAtividade",
                         "tblAFAtividadePeriodos.DiaInicio", "tblAFAtividadePeriodos.DiaFim", "pedidos.Estado", "pedidos.refAFAtividadePeriodos is not null as Selected");
        }

        /// <summary>The activity's periods the user's enrolment asks for.</summary>
        public static BaseQuery<DOAFAtividadePeriodos> GetByAtividadeAndUtilizador(long atividadeID, long utilizadorID)
        {
            // The condition "true" places no limit on the state, and the null estado fills a
            // parameter that this SQL never reads.
            return Pedidos(atividadeID, utilizadorID, "true", null);
        }

        /// <summary>Those still waiting for approval.</summary>
        public static BaseQuery<DOAFAtividadePeriodos> GetByAtividadeAndUtilizadorPendentes(long atividadeID, long utilizadorID)
        {
            return Pedidos(atividadeID, utilizadorID, "tblAFAtividadeInscricaoPeriodos.Estado = @Estado", EstadoCandidaturaTipos.PendenteAprovacao);
        }

        /// <summary>Those not yet invoiced.</summary>
        public static BaseQuery<DOAFAtividadePeriodos> GetByAtividadeAndUtilizadorExcetoFaturados(long atividadeID, long utilizadorID)
        {
            return Pedidos(atividadeID, utilizadorID, "tblAFAtividadeInscricaoPeriodos.Estado <> @Estado", EstadoCandidaturaTipos.Faturada);
        }

        static BaseQuery<DOAFAtividadePeriodos> Pedidos(long atividadeID, long utilizadorID, string condicao, EstadoCandidaturaTipos? estado)
        {
            return App.DB2.Query<DOAFAtividadePeriodos>()
                .InnerJoin<DOAFAtividadeInscricaoPeriodos>("tblAFAtividadeInscricaoPeriodos.refAFAtividadePeriodos = tblAFAtividadePeriodos.ID and " + condicao)
                .InnerJoin<DOAFAtividadeInscricao>("tblAFAtividadeInscricao.ID = tblAFAtividadeInscricaoPeriodos.refAFAtividadeInscricao and tblAFAtividadeInscricao.refUtilizador = @Utilizador")
                .Where("tblAFAtividadePeriodos.refAFAtividade = @Atividade").Parameters(new { Atividade = atividadeID, Utilizador = utilizadorID, Estado = estado })
                .Columns("tblAFAtividadePeriodos.*");
        }
    }
}
