/*
 * Serves attendance data to an outside system. ListaDeAcessos builds one SQL query over access
 * records, joined with user, access point, place, establishment and, optionally, the matching
 * clock record. Its flat columns are projected straight into Acesso rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>The accesses of users for an outside system's attendance (by their ExternalIDs, from one day to another).</summary>
    public class ConsultaDeAcessos
    {
        /// <summary>
        /// Row shape of the result; each property name matches a column alias in the query so the
        /// rows map onto it.
        /// </summary>
        public class Acesso
        {
            public long ID { get; set; }
            public DateTime Data { get; set; }
            public string PontoAcesso { get; set; }
            public string Local { get; set; }
            public string Sentido { get; set; }
            public string Resultado { get; set; }
            public bool Autorizado { get; set; }
            public string UtilizadorExternalID { get; set; }
            public int CodigoEscolaMISI { get; set; }
        }

        /// <summary>The accesses, newest first; the direction is the clock record's when there is one; the school's MISI code (0 when none).</summary>
        public List<Acesso> ListaDeAcessos(IEnumerable<string> externalIDs, DateTime de, DateTime ate, IEnumerable<int> pontosAcesso = null)
        {
            var query = App.DB2.Query<DOUtilizadorAcesso>()
                .LeftJoin<DORelogioRegisto>(@"tblRelogioRegisto.refUtilizador = tblUtilizadorAcesso.refUtilizador
                    and tblUtilizadorAcesso.Data = tblRelogioRegisto.Data and tblUtilizadorAcesso.refPontoAcesso = tblRelogioRegisto.refPontoAcesso")
                .InnerJoin<DOUtilizador>("tblUtilizadorAcesso.refUtilizador=tblUtilizador.UtilizadorID")
                .InnerJoin<DOAcessoPonto>("tblUtilizadorAcesso.refPontoAcesso=tblAcessoPonto.AcessoPontoID")
                .InnerJoin<DOAcessoLocal>("tblUtilizadorAcesso.refLocal=tblAcessoLocal.ID")
                .InnerJoin<DOEstablecimento>("tblAcessoLocal.refEstablecimento=tblEstablecimento.ID")
                .Where("tblUtilizadorAcesso.Data >= @Inicio AND tblUtilizadorAcesso.Data < @Fim")
                .In("tblUtilizador.ExternalID", (externalIDs ?? new string[0]).ToList());
            // Without pontosAcesso, every access point is included.
            if (pontosAcesso != null) query.In("tblUtilizadorAcesso.refPontoAcesso", pontosAcesso.ToList());
            return query.Columns(
                    "tblUtilizadorAcesso.UtilizadorAcessoID as ID", "tblUtilizadorAcesso.Data", "tblAcessoPonto.Nome as PontoAcesso", "tblAcessoLocal.Nome as Local",
                    "tblUtilizador.ExternalID as UtilizadorExternalID",
                    "CASE ISNULL(tblRelogioRegisto.InOut, tblUtilizadorAcesso.InOut) WHEN 1 THEN 'Entrada' When 9 THEN 'Saída' ELSE 'Indefinido' END as Sentido",
                    "tblUtilizadorAcesso.Motivo as Resultado",
                    "CASE tblUtilizadorAcesso.TipoAcesso WHEN 0 THEN CAST(1 as BIT) ELSE  CAST(0 as BIT) END as Autorizado",
                    "IsNull(IDMISI,0) as CodigoEscolaMISI")
                .OrderByDescending("tblUtilizadorAcesso.Data")
                .Parameters(new { Inicio = de.Date, Fim = ate.Date.AddDays(1) })
                .ToList<Acesso>();
        }
    }
}
