using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    public partial class DOUtilizador
    {
        public string Morada { get; set; }
        public string CodigoPostal { get; set; }
        public string CodigoPostalExtencao { get; set; }
        public string CodigoPostalDesignacao { get; set; }
        public DateTime? DataNascimento { get; set; }
        /// <summary>The user's account manager (a user the messages may go to).</summary>
        public long? refGestorConta { get; set; }
        /// <summary>The holidays profile (tblFerias) of the user's meals calendar.</summary>
        public long? refFeriasPerfil { get; set; }
        public long? refEscalao { get; set; }

        public long? refUtilizadorClasse { get; set; }

        public DOUtilizadorClasse Classe
        {
            get { return refUtilizadorClasse.HasValue ? App.DB2.FindByKey<DOUtilizadorClasse>(refUtilizadorClasse.Value) : null; }
        }

        /// <summary>The user's fee band: its enrolment's of the active school year, else its own.</summary>
        public DOEscaloes Escalao
        {
            get
            {
                var matricula = UtilizadorAnoLetivo;
                var escalao = matricula != null && matricula.refEscalao.HasValue ? matricula.refEscalao : refEscalao;
                return escalao.HasValue ? App.DB2.FindByKey<DOEscaloes>(escalao.Value) : null;
            }
        }

        /// <summary>The class of the user as shown (year and class), or empty.</summary>
        [NotMapped]
        public string AnoTurma
        {
            get { var turma = GetTurma(); return turma == null ? "" : turma.AnoTurma; }
        }

        /// <summary>Whether the user's timetable is its class's (its enrolment of the active year says; without one it is).</summary>
        [NotMapped]
        public bool UsaHorarioTurma
        {
            get { var matricula = UtilizadorAnoLetivo; return matricula == null || matricula.UsaHorarioTurma; }
        }

        public bool PertenceAoTipoGrupo(UtilizadorGrupoTipos tipo)
        {
            return Tipo == tipo;
        }

        /// <summary>The user's age in whole years (0 without a birth date).</summary>
        public static int GetIdadeUtilizador(long utilizadorID)
        {
            var utilizador = GetById(utilizadorID);
            if (utilizador == null || !utilizador.DataNascimento.HasValue) return 0;
            var hoje = App.DB2.Now.Date;
            var idade = hoje.Year - utilizador.DataNascimento.Value.Year;
            return utilizador.DataNascimento.Value.Date > hoje.AddYears(-idade) ? idade - 1 : idade;
        }

        /// <summary>The active users of the card with that number.</summary>
        public static List<DOUtilizador> GetUtilizadoresActivoByCartao(long cardNumber)
        {
            return App.DB2.Query<DOUtilizador>()
                .InnerJoin<DOCartao>("tblCartao.refUtilizador = tblUtilizador.UtilizadorID and tblCartao.CardNumber = @Card")
                .Where("tblUtilizador.Estado = @Activo").Parameters(new { Card = cardNumber, Activo = UtilizadorEstados.Activo })
                .Columns("tblUtilizador.*").ToList();
        }

        /// <summary>The user's normal account, or null.</summary>
        public DOUtilizadorConta GetUtilizadorContaNormal()
        {
            return DOUtilizadorConta.GetByUserAndTipo(UtilizadorID, Enums.UtilizadorContaTipos.Normal);
        }

        /// <summary>Users of the fee band with more than <paramref name="n"/> booked meals of past days not eaten.</summary>
        public static BaseQuery<DOUtilizador> GetUtilizadoresComXRefeicoesNaoConsumidas(DOEscaloes escalao, int n)
        {
            return App.DB2.Query<DOUtilizador>()
                .Where("UtilizadorID in (select refUtilizador from tblRefeicao where deleted = false and refEscalao = @Escalao and DataRefeicao < current_date " +
                       "group by refUtilizador having sum(RefeicoesMarcadas - RefeicoesConsumidas) > @N)")
                .Parameters(new { Escalao = escalao.ID, N = n });
        }
    }
}
