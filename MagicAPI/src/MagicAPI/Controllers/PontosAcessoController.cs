/*
 * Lets the app list the access points a user may use right now, open one remotely, and page
 * through the access log. ByUtilizadorID merges the user's own rules, group rules and an optional
 * school rule. It keeps only points whose terminal has a device and whose time profile allows the
 * current moment. Abrir checks permission through AcessoUtilizador, logs a denial at once, and
 * logs a grant only after the door command succeeds. Eventos reads the logged accesses back,
 * newest first, one page at a time.
 */
using Magic;
using MagicAPI.Models;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica.Acessos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using QuabeLor.Core.Enums;
using MioResources;
using SIGE.Business.Enums;

namespace MagicAPI.Controllers
{
    public class PontosAcessoController : ApiController
    {
        [ApiSecurity]
        [HttpGet]
        public List<ApiPontoAcesso> ByUtilizadorID(long utilizadorID, long localID = 0)
        {
            DOUtilizador u = DOUtilizador.GetById(utilizadorID);
            // Union drops rules that appear in both the user's and the group's lists, so a shared
            // rule is counted once.
            List<DOAcessoRegra> pontosAcesso = DOAcessoRegra.RegrasUtilizador(utilizadorID).Union(DOAcessoRegra.RegrasGrupo(utilizadorID)).ToList();

            // The school rule is added only when the user exists, has school access switched on,
            // and the referenced rule is found.
            if (u != null && u.UsaAcessoEscolar == true) //Ponto acesso escolar
            {
                DOAcessoRegra regra = App.DB2.FindByKey<DOAcessoRegra>(u.refAcessoRegraEscolar);
                if (regra != null)
                    pontosAcesso.Add(regra);
            }     

            DateTime now = App.DB2.Now;
            var dw = now.DayOfWeek;
            bool emFeriado = DOFeriado.EmFeriado(now);
            // A point is available only if one of its terminals has refRedeEthernet,
            // refBioterminal, refMxReader or refRedeCanCard above zero, and its time profile
            // covers now. That means the profile is all day or the time falls within HoraInicio to
            // HoraFim, it allows holidays when today is one, and its flag for the current weekday
            // is set, with @dw following DayOfWeek from Sunday as 0 to Saturday as 6. emFerias is
            // always passed as false, so that clause never excludes a profile.
            var querygroup = App.DB2.Query<DOAcessoPonto>()
                .InnerJoin<DOAcessoTerminal>(
                    @"tblAcessoTerminal.refAcessoPonto = tblAcessoPonto.AcessoPontoID 
	                                                       AND (tblAcessoTerminal.refRedeEthernet > 0 
                                                                OR tblAcessoTerminal.refBioterminal > 0  
                                                                OR tblAcessoTerminal.refMxReader > 0
                                                                OR tblAcessoTerminal.refRedeCanCard > 0)"
                )
                .InnerJoin<DOAcessoRegraTime>(
                    @"tblAcessoRegraTime.AcessoRegraTimeID = tblAcessoPonto.refAcessoRegraTimeProfile AND
                                                        (Coalesce(tblAcessoRegraTime.AllDay,0) =1 OR " + DbFunctions.BetweenTime(now, "tblAcessoRegraTime.HoraInicio", "tblAcessoRegraTime.HoraFim") + @") AND 
                                                        (@emFeriado=1 AND COALESCE(tblAcessoRegraTime.Feriados,0)=1 OR @emFeriado=0) AND 
                                                        (@emFerias=1 AND COALESCE(tblAcessoRegraTime.Ferias,0)=1 OR @emFerias=0) AND 
                                                        (
                                                            (COALESCE(tblAcessoRegraTime.DowDom,0)=1 AND @dw = 0 ) OR (COALESCE(tblAcessoRegraTime.DowSeg,0)=1 AND @dw = 1 ) OR
                                                            (COALESCE(tblAcessoRegraTime.DowTer,0)=1 AND @dw = 2 ) OR (COALESCE(tblAcessoRegraTime.DowQua,0)=1 AND @dw = 3 ) OR
                                                            (COALESCE(tblAcessoRegraTime.DowQui,0)=1 AND @dw = 4 ) OR (COALESCE(tblAcessoRegraTime.DowSex,0)=1 AND @dw = 5 ) OR
                                                            (COALESCE(tblAcessoRegraTime.DowSab,0)=1 AND @dw = 6 )
                                                        )"
                ).Parameters(new
                {
                    emFeriado = emFeriado,
                    emFerias = false,
                    dw = dw
                });            

            // A localID of zero, the default, keeps points from every local; a positive value
            // restricts them to that local.
            if (localID > 0)
            {
                querygroup.Where("tblAcessoPonto.refAcessoLocal = @localID").Parameters(new { localID = localID });
            }

            List<DOAcessoPonto> pontosAcessoDisponiveis = querygroup.ToList();

            //Reduzir os pontos de acesso (group by) de todas as regras e depois filtra-los para apenas aqueles que estão activos na data actual (Ex:uma regra pode ter todos os pontos de acesso da escola e que por causa das regras de horário apenas alguns estão disponiveis para utilização)
            var pontosAcessoFilter = pontosAcesso.SelectMany(p => p.GetPontosAcesso()).Distinct().ToList().Where(m => pontosAcessoDisponiveis.Any(j => j.ID == m.ID));

            // For example, if the rules grant points A, B and C but only B's time profile is
            // active now, the result holds only B, sorted by name.
            return pontosAcessoFilter.Select(m => new ApiPontoAcesso() { Id = m.ID, Nome = m.Nome}).OrderBy(m => m.Nome).ToList();
        }

        [ApiSecurity]
        [HttpGet]
        public Result Abrir(long utilizadorID, long pontoAcessoID, int sentido = 1)
        {
            DOUtilizador utilizador = DOUtilizador.GetById(utilizadorID);
            DOAcessoPonto pontoAcesso = App.DB2.FindByKey<DOAcessoPonto>(pontoAcessoID, true);

            // Both lookups run first; a missing user is reported before a missing access point.
            if (utilizador == null)
                return Result.Error(Strings.Utilizador_nao_encontrado);
            else if (pontoAcesso == null)
                return Result.Error(Strings.Local_invalido);

            // The sentido integer, 1 by default, is cast straight to AcessoTipos; the same value
            // drives the log's InOut and the door command.
            UserAccessResults results = new AcessoUtilizador(utilizador, pontoAcesso, (AcessoTipos)sentido, App.DB2.Now, false).CanAccess();

            // The log is built before the decision so that both outcomes record the rule, group
            // and reason from the same check. The card reference is 0 when the user has no active
            // card.
            DOUtilizadorAcesso log = new DOUtilizadorAcesso
            {
                TipoAcesso = results.Permit ? AccessValidation.Ok : AccessValidation.NotAuth,
                refUtilizador = utilizadorID,
                Data = App.DB2.Now,
                Hora = App.DB2.Now,
                Operador = "",
                InOut = (AcessoTipos)sentido,
                Manual = true,
                Motivo = "[APP] " + results.Motivo,
                Obs = "Comando via APP Valnotra",
                refCartao = utilizador.CartaoAtivo == null ? 0 : utilizador.CartaoAtivo.ID,
                refLocal = pontoAcesso.refAcessoLocal,
                refAcessoRegra = results.AcessoRegraID,
                refGrupoUtilizador = results.UtilizadorGrupoID,
                refPontoAcesso = pontoAcesso.ID,
                ContaLotacao = results.ContaLotacao
            };

            // A denial is always logged, and its reason is returned as the error.
            if (!results.Permit)
            {
                App.DB2.Insert(log);
                return Result.Error(results.Motivo);
            }
            else
            {
                ControloRemotoPorta controlorRemoto = new ControloRemotoPorta();
                Result res = controlorRemoto.AbrirPorta(pontoAcessoID, (AcessoTipos)sentido);

                // When the door command fails, its error is passed on and no log row is written.
                // So only grants that were actually carried out are recorded as Ok.
                if (res.Ok)
                {
                    App.DB2.Insert(log);
                    return Result.NewOk("");
                }
                else
                {
                    return res;
                }
                
            }           
        }

        [ApiSecurity]
        [HttpGet]
        public List<ApiAcesso> Eventos(long pontoAcessoID, int linesPerPage, int page)
        {
            // Columns are aliased to ApiAcesso. InOut 1 becomes 'Entrada', 9 becomes 'Saída' and
            // anything else becomes 'Indefinido'. TipoAcesso 0 maps Autorizado to true and any
            // other value to false. Deleted rows are excluded.
            var query = App.DB2.Query<ApiAcesso>()
                                    .InnerJoin<DOUtilizador>("tblUtilizadorAcesso.refUtilizador=tblUtilizador.UtilizadorID")
                                    .InnerJoin<DOAcessoPonto>("tblUtilizadorAcesso.refPontoAcesso=tblAcessoPonto.AcessoPontoID")
                                    .InnerJoin<DOAcessoLocal>("tblUtilizadorAcesso.refLocal=tblAcessoLocal.ID")
                                    .Where("tblUtilizadorAcesso.deleted=0")
                                    .Columns(new string[] {
                                        "tblUtilizadorAcesso.UtilizadorAcessoID as ID", 
                                        "tblUtilizadorAcesso.Data", 
                                        "tblAcessoPonto.Nome as PontoAcesso", 
                                        "tblAcessoLocal.Nome as Local", 
                                        "CASE InOut WHEN 1 THEN 'Entrada' When 9 THEN 'Saída' ELSE 'Indefinido' END as Sentido", 
                                        "Motivo as Resultado", 
                                        "CASE TipoAcesso WHEN 0 THEN CAST(1 as BIT) ELSE  CAST(0 as BIT) END as Autorizado",
                                        "0 as CodigoEscolaMISI"
                                    });


            // A pontoAcessoID of zero or less returns events from every access point.
            if (pontoAcessoID > 0)
            {
                query.Where("tblUtilizadorAcesso.refPontoAcesso=@pontoAcessoID").Parameters(new {pontoAcessoID = pontoAcessoID});
            }

            // Ordering by Data descending is set before paging, so each page holds the next slice
            // of the most recent events.
            query.OrderByDescending("Data");

            return query.Page(linesPerPage, page);
        }
    }
}
