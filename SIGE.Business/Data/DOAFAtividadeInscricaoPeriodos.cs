/*
 * Maps one row of tblAFAtividadeInscricaoPeriodos, which links an enrolment to one period of its
 * activity with the request's state and when that state was set, and builds the query that finds
 * an enrolment's rows among given periods.
 */
using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A period of an activity an enrolment asks for, and its state (pending, approved, refused, invoiced).</summary>
    [Table("tblAFAtividadeInscricaoPeriodos")]
    public class DOAFAtividadeInscricaoPeriodos : DataObject
    {
        public long refAFAtividadeInscricao { get; set; }
        public long refAFAtividadePeriodos { get; set; }
        public EstadoCandidaturaTipos Estado { get; set; }
        public DateTime? DataEstado { get; set; }

        /// <summary>
        /// Returns an unexecuted query, and the In filter keeps only rows whose period ID is in
        /// periodos.
        /// </summary>
        public static BaseQuery<DOAFAtividadeInscricaoPeriodos> GetByInscricaoAndPeriodos(long inscricaoID, List<long> periodos)
        {
            return App.DB2.Query<DOAFAtividadeInscricaoPeriodos>().Where("refAFAtividadeInscricao = @Inscricao")
                .Parameters(new { Inscricao = inscricaoID }).In("refAFAtividadePeriodos", periodos);
        }
    }
}
