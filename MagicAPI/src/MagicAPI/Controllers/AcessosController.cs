/*
 * Serves read-only Web API endpoints over user access records in tblUtilizadorAcesso, each
 * carrying the Magic.ApiSecurity attribute and building its SQL through the App.DB2 query builder.
 * The access endpoints join each record to its user, access point and access location, drop rows
 * with deleted=0 false, and alias columns onto ApiAcesso properties. Then they page, count or list
 * the result. ByUtilizadorID and TotalByUtilizadorID use the same joins and filter, so a client
 * can use the total to work out how many pages exist. The last endpoint lists access points
 * without touching access records.
 */
using System;
using System.Web.Http;

using MagicAPI.Models;

using NLog;

using QuabeLor.Core;
using QuabeLor.Core.DataObjects;

using System.Collections.Generic;
using System.Linq;

using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace MagicAPI.Controllers
{
    public class AcessosController : ApiController
    {
        [Magic.ApiSecurity]
        [HttpGet]
        public List<ApiAcesso> ByProcesso(long processo, int linesPerPage, int page)
        {
            // Filters on the user's processo column rather than the user's ID. Because the joins
            // are inner, an access whose user, point or location has no matching row is left out.
            // Sentido turns InOut 1 into Entrada and 9 into Saída, with any other value giving
            // Indefinido. Autorizado is true only when TipoAcesso is 0. CodigoEscolaMISI is the
            // constant 0 here because no establishment is joined.
            return App.DB2.Query<ApiAcesso>()
                        .InnerJoin<DOUtilizador>("tblUtilizadorAcesso.refUtilizador=tblUtilizador.UtilizadorID")
                        .InnerJoin<DOAcessoPonto>("tblUtilizadorAcesso.refPontoAcesso=tblAcessoPonto.AcessoPontoID")
                        .InnerJoin<DOAcessoLocal>("tblUtilizadorAcesso.refLocal=tblAcessoLocal.ID")
                        .Where("tblUtilizadorAcesso.deleted=0 and tblUtilizador.processo=@processo")
                        .Columns(
                            "tblUtilizadorAcesso.UtilizadorAcessoID as ID",
                            "tblUtilizadorAcesso.Data",

                            "tblAcessoPonto.Nome as PontoAcesso",
                            "tblAcessoLocal.Nome as Local",
                            "tblUtilizador.ExternalID as UtilizadorExternalID",
                            "CASE InOut WHEN 1 THEN 'Entrada' When 9 THEN 'Saída' ELSE 'Indefinido' END as Sentido",
                            "Motivo as Resultado",
                            "CASE TipoAcesso WHEN 0 THEN CAST(1 as BIT) ELSE  CAST(0 as BIT) END as Autorizado",
                            "0 as CodigoEscolaMISI"
                            )
                        .OrderByDescending("Data")
                        .Parameters(new { processo })
                        .Page(linesPerPage, page);
        }

        [Magic.ApiSecurity]
        [HttpGet]
        public List<ApiAcesso> ByUtilizadorID(long utilizadorID, int linesPerPage, int page)
        {
            // Same joins and projection as ByProcesso but keyed on UtilizadorID, newest Data
            // first, with linesPerPage and page passed straight to Page.
            return App.DB2.Query<ApiAcesso>()
                        .InnerJoin<DOUtilizador>("tblUtilizadorAcesso.refUtilizador=tblUtilizador.UtilizadorID")
                        .InnerJoin<DOAcessoPonto>("tblUtilizadorAcesso.refPontoAcesso=tblAcessoPonto.AcessoPontoID")
                        .InnerJoin<DOAcessoLocal>("tblUtilizadorAcesso.refLocal=tblAcessoLocal.ID")
                        .Where("tblUtilizadorAcesso.deleted=0 and tblUtilizador.UtilizadorID=@utilizadorID")
                        .Columns(
                            "tblUtilizadorAcesso.UtilizadorAcessoID as ID",
                            "tblUtilizadorAcesso.Data",

                            "tblAcessoPonto.Nome as PontoAcesso",
                            "tblAcessoLocal.Nome as Local",
                            "tblUtilizador.ExternalID as UtilizadorExternalID",
                            "CASE InOut WHEN 1 THEN 'Entrada' When 9 THEN 'Saída' ELSE 'Indefinido' END as Sentido",
                            "Motivo as Resultado",
                            "CASE TipoAcesso WHEN 0 THEN CAST(1 as BIT) ELSE  CAST(0 as BIT) END as Autorizado",
                            "0 as CodigoEscolaMISI"
                            )
                        .OrderByDescending("Data")
                        .Parameters(new { utilizadorID })
                        .Page(linesPerPage, page);
        }

        [Magic.ApiSecurity]
        [HttpGet]
        public int TotalByUtilizadorID(long utilizadorID)
        {
            // Its joins and Where must match ByUtilizadorID so the count agrees with the pages.
            // For example, 45 rows at linesPerPage 20 means three pages. Only the ID column is
            // selected because just the row count is returned.
            return App.DB2.Query<ApiAcesso>()
                        .InnerJoin<DOUtilizador>("tblUtilizadorAcesso.refUtilizador=tblUtilizador.UtilizadorID")
                        .InnerJoin<DOAcessoPonto>("tblUtilizadorAcesso.refPontoAcesso=tblAcessoPonto.AcessoPontoID")
                        .InnerJoin<DOAcessoLocal>("tblUtilizadorAcesso.refLocal=tblAcessoLocal.ID")
                        .Where("tblUtilizadorAcesso.deleted=0 and tblUtilizador.UtilizadorID=@utilizadorID")
                        .Columns(
                            "tblUtilizadorAcesso.UtilizadorAcessoID as ID"
                            )
                        .Parameters(new { utilizadorID })
                        .Count();
        }

        [Magic.ApiSecurity]
        [HttpPost]
        public List<ApiAcesso> AssiduidadeByExtermnalIDS([FromBody]Magic.Requests.RequestAcessos pedido)
        {
            // The left join matches a clock registration only on the same user, the exact same
            // Data and the same access point, so accesses with no such registration are still
            // returned. ExternalIDS are turned into strings before the In filter compares them
            // with tblUtilizador.ExternalID. The second In also limits rows to the requested
            // access point IDs.
            var query = App.DB2.Query<ApiAcesso>()
                       .LeftJoin<DORelogioRegisto>(
                        @"tblRelogioRegisto.refUtilizador = tblUtilizadorAcesso.refUtilizador
	                    and tblUtilizadorAcesso.Data = tblRelogioRegisto.Data
	                    and tblUtilizadorAcesso.refPontoAcesso = tblRelogioRegisto.refPontoAcesso"
                       )
                       .InnerJoin<DOUtilizador>("tblUtilizadorAcesso.refUtilizador=tblUtilizador.UtilizadorID")
                       .InnerJoin<DOAcessoPonto>("tblUtilizadorAcesso.refPontoAcesso=tblAcessoPonto.AcessoPontoID")
                       .InnerJoin<DOAcessoLocal>("tblUtilizadorAcesso.refLocal=tblAcessoLocal.ID")
                       .InnerJoin<DOEstablecimento>("tblAcessoLocal.refEstablecimento=tblEstablecimento.ID")
                       .Where("tblUtilizadorAcesso.deleted=0 AND tblUtilizadorAcesso.Data >= @Inicio AND  tblUtilizadorAcesso.Data < @Fim")
                       .In("tblUtilizador.ExternalID", pedido.ExternalIDS.Select(o => o.ToString()).ToList())
                       .In("tblUtilizadorAcesso.refPontoAcesso", pedido.IDsPontosDeAcesso);

            // ISNULL lets a matched clock registration's InOut decide Sentido, falling back to the
            // access's own InOut when no registration was joined. IDMISI comes from the
            // establishment of the access location and becomes 0 when null. Inicio is midnight of
            // De and Fim is midnight after Ate, so with De and Ate on the same day the window
            // covers that whole day, including accesses late on Ate.
            var lista = query.Columns(
                "tblUtilizadorAcesso.UtilizadorAcessoID as ID",
                "tblUtilizadorAcesso.Data",
                "tblAcessoPonto.Nome as PontoAcesso",
                "tblAcessoLocal.Nome as Local",
                "tblUtilizador.ExternalID as UtilizadorExternalID",
                "CASE ISNULL(tblRelogioRegisto.InOut, tblUtilizadorAcesso.InOut) WHEN 1 THEN 'Entrada' When 9 THEN 'Saída' ELSE 'Indefinido' END as Sentido",
                "tblUtilizadorAcesso.Motivo as Resultado",
                "CASE tblUtilizadorAcesso.TipoAcesso WHEN 0 THEN CAST(1 as BIT) ELSE  CAST(0 as BIT) END as Autorizado",
                "IsNull(IDMISI,0) as CodigoEscolaMISI"
                )
                .OrderByDescending(new[]
                {
                    "tblUtilizadorAcesso.Data"
                })
                .Parameters(new { Inicio = pedido.De.Date, Fim = pedido.Ate.Date.AddDays(1) })
                .ToList();

            return lista;
        }

        [Magic.ApiSecurity]
        [HttpGet]
        public List<ApiPontoAcesso> ListaPontosDeAcesso()
        {
            // Selects every access point ordered by Nome, renaming AcessoPontoID to ID. No deleted
            // filter is applied here, unlike the access queries above.
            var query = App.DB2.Query<DOAcessoPonto>()
                       .Columns("AcessoPontoID as ID", "Nome")
                       .OrderBy("Nome");

            // The aliased ID and Nome columns are what let the rows map onto ApiPontoAcesso
            // instead of the queried DOAcessoPonto type.
            var lista = query.ToList<ApiPontoAcesso>();

            return lista;
        }

    }
}
