/*
 * Serves the logged-in user's meal calendar, as JSON events and as a partial view. GetRefeicoes
 * turns a browser millisecond range into a Monday-to-Sunday window and gathers meal periods across
 * entity connections. It then emits one event per period, classed by its booked and consumed
 * counts, plus holiday and school-break events. GetRefeicoesSemanaAtual and _MealsWeek load the
 * current week for the current entity only. FillInCalendario sets each day's display label before
 * any result is used, and GetMenuByRefeicaoAgenda returns one schedule's menu.
 */
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica;
using SIGE.Business.Logica.Refeicoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using JalroDex.ViewModels;
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using NLog;
using QuabeLor.Core.Utils;
using Newtonsoft.Json;
using QuabeLor.Core.Types;

namespace JalroDex.Controllers
{
    /// <summary>
    /// Every action needs an authenticated request, since each one reads the logged-in user's
    /// identity.
    /// </summary>
    [Authorize]
    public class MealsController : Controller
    {
        /// <summary>
        /// Per-class logger, used here only to trace the computed week window.
        /// </summary>
        private Logger Log = LogManager.GetCurrentClassLogger();

        //
        // GET: /Meals/
        public ActionResult Index()
        {
            // Renders the default view for this controller; the calendar data itself comes from
            // the JSON actions below.
            return View();
        }

        /// <summary>
        /// from and to are milliseconds since the Unix epoch. When the SIGA integration is active,
        /// the request gets a 401 and nothing is queried.
        /// </summary>
        public ActionResult GetRefeicoes(double from, double to, bool home = false, int utc_offset_from = 0, string browser_timezone = "0")
        {
            if (App.Parametros.Integracao.IntegracaoSIGAActiva)
                return new HttpUnauthorizedResult();

            // The cast truncates toward zero, so "-1.5" becomes -1; float.Parse follows the
            // server's current culture.
            int offset = (int)float.Parse(browser_timezone);

            DateTime init = new DateTime(1970, 01, 01);

            // With home set, both bounds become the database's current time, so the window shrinks
            // to the week that contains today.
            if (home)
            {
                from = (App.DB2.Now - init).TotalMilliseconds;
                to = (App.DB2.Now - init).TotalMilliseconds;
            }

            // Converts epoch milliseconds to a UTC DateTime and then to server local time; for
            // example, from = 86400000 gives 1970-01-02 00:00 UTC.
            DateTime utc = new DateTime(1970, 01, 01, 0, 0, 0, 0, DateTimeKind.Utc);
            utc = utc.AddMilliseconds(from);
            var fromDate = utc.ToLocalTime();

            utc = new DateTime(1970, 01, 01, 0, 0, 0, 0, DateTimeKind.Utc);
            utc = utc.AddMilliseconds(to);
            var toDate = utc.ToLocalTime();

            var loggedUser = App.DB2.FindByKey<DOUtilizador>(this.UserID(), true);
            // Widens the requested dates to the Monday and Sunday that DateTimeUtils finds around
            // them, so whole weeks are queried.
            var lowestDate = DateTimeUtils.FindLowestWeekday(DayOfWeek.Monday, fromDate.Date);
            var highestDate = DateTimeUtils.FindHighestWeekday(DayOfWeek.Sunday, toDate.Date);
            Log.Debug("lowestDate:" + lowestDate.ToString() + "  highestDate:" + highestDate.ToString());

            var listaParaMarcacao = new ListaParaMarcacao();
            var refCollection = new List<PeriodosETotais>();
            foreach (DOEntidade entidade in App.ConnectionList)
            {
                // A non-zero DefaultEntidade setting limits the query to the entity with that ID;
                // 0 means every connection is queried.
                if (ConfigUtils.GetValue<int>("DefaultEntidade") != 0 && ConfigUtils.GetValue<int>("DefaultEntidade") != entidade.ID)
                    continue;
                
                // Each entity's periods are read inside the scope returned for that entity, which
                // is disposed before the next entity is handled.
                using (App.ChangeEntidade(entidade))
                {
                    refCollection.AddRange(listaParaMarcacao.GetByUtilizadorDatasAndByPeriodo(loggedUser, lowestDate, highestDate));
                }
            }

            var view = new ListaRefeicoes();
            refCollection = FillInCalendario(refCollection);
            int i = 1;
            var now = App.DB2.Now;
            var currentDate = now.Date;
          
            List<DOFerias> feriasList = new List<DOFerias>();
            // Users without a break profile get no school-break events.
            if (loggedUser.refFeriasPerfil.HasValue)
                feriasList = DOFerias.GetByPerfil(loggedUser.refFeriasPerfil.Value);
            

            // All holidays are loaded, not only those inside the window.
            var holidayList = App.DB2.Query<DOFeriado>().ToList();
            foreach (PeriodosETotais data in refCollection.Where(data => data.Periodos != null))
            {
                // Sorts periods by time of day so the events of one day come out in meal order.
                data.Periodos = data.Periodos.OrderBy(o => o.Periodo.Value.TimeOfDay).ToList();
                foreach (InfoPeriodo value in data.Periodos)
                {
                    // The full period record is needed for HoraFim in the same-day check below;
                    // that check reads HoraFim.Value, so it must have a value.
                    DOProdPeriodo periodo = App.DB2.FindByKey<DOProdPeriodo>(value.Periodo.ID, true);
                    var eventJson = new RefeicoesViewModel();
                    view.result.Add(eventJson);
                    // The id depends only on the period, so one period on several days yields
                    // several events with the same id.
                    eventJson.id = "event-" + value.Periodo.ID.ToString();
                    // Start and end are equal: local midnight of the day in epoch milliseconds,
                    // plus that date's local UTC offset, plus 5 hours. With offset 0 on
                    // 1970-01-02, this gives 86400000 + 0 + 18000000 = 104400000.
                    eventJson.start = (long)(data.Data.Date - init).TotalMilliseconds + (int)TimeZoneInfo.Local.GetUtcOffset(data.Data.Date).TotalMilliseconds + 5 * 3600000L;
                    eventJson.end = (long)(data.Data.Date - init).TotalMilliseconds + (int)TimeZoneInfo.Local.GetUtcOffset(data.Data.Date).TotalMilliseconds + 5 * 3600000L;
                    eventJson.title = value.Periodo.Name;
                    // The trailing space lets a state class be appended to this base class.
                    eventJson.@class = "sg-meals ";
                    eventJson.type = "event"; //Type event - Meals, type holiday - feriado, type break - ferias

                    // An inactive schedule gets only the not-available class and skips every state
                    // check below.
                    if (!value.AgendaActiva)
                    {
                        eventJson.@class += "sg-meals-not-available";
                        continue;
                    }
                    

                    // An empty schedule list adds not-available, but the state checks still run,
                    // so a second class can follow.
                    if (value.Agendas.Count == 0)
                        eventJson.@class += "sg-meals-not-available ";
                    

                    // Past days: the first matching case wins. For example, 2 booked and 1
                    // consumed gives not-consumed. The PodeComprar check is reached only when no
                    // count case matches, such as 1 booked and 2 consumed.
                    if (data.Data.Date < currentDate)
                    {
                        if (value.Marcadas == 0 && value.Consumidas == 0)
                            eventJson.@class += "sg-meals-not-booked";
                        else if (value.Marcadas > 0 && value.Marcadas > value.Consumidas)
                            eventJson.@class += "sg-meals-not-consumed";
                        else if (value.Marcadas > 0 && value.Consumidas > 0 && value.Marcadas == value.Consumidas)
                            eventJson.@class += "sg-meals-consumed";
                        else if (value.Marcadas == 0 && value.Consumidas > 0)
                            eventJson.@class += "sg-meals-consumed-not-booked";
                        else if(!value.PodeComprar.Ok)
                            eventJson.@class += "sg-meals-not-available";
                    }
                    else if (data.Data.Date >= currentDate)
                    {
                        // Today, after the period's end time, bookings that are not fully consumed
                        // are shown as not-consumed before the other cases are tried.
                        if ((App.DB2.Now.TimeOfDay > periodo.HoraFim.Value && data.Data.Date == currentDate) && (value.Marcadas > 0 && value.Marcadas > value.Consumidas))
                        {
                            eventJson.@class += "sg-meals-not-consumed";

                        }
                        else if (value.Marcadas == 0 && value.Consumidas == 0 && value.PodeComprar.Ok)
                            eventJson.@class += "sg-meals-available";
                        else if (value.Marcadas > 0 && value.Consumidas == 0)
                            eventJson.@class += "sg-meals-booked";
                        else if (value.Marcadas > 0 && value.Consumidas > 0 && value.Marcadas == value.Consumidas)
                            eventJson.@class += "sg-meals-consumed";
                        else if (value.Marcadas == 0 && value.Consumidas > 0)
                            eventJson.@class += "sg-meals-consumed-not-booked";
                        else if (!value.PodeComprar.Ok)
                            eventJson.@class += "sg-meals-not-available";
                    }

                    i++;
                }
            }

            // Each holiday becomes a single-day event using the same millisecond formula. A
            // holiday without a date falls back to DateTime's default value, far before the epoch.
            foreach (DOFeriado holiday in holidayList)
            {
                var holidayJson = new RefeicoesViewModel();
                view.result.Add(holidayJson);
                holidayJson.id = "holiday-" + holiday.FeriadoID.ToString();
                holidayJson.start = (long)(holiday.Data.GetValueOrDefault().Date - init).TotalMilliseconds + (int)TimeZoneInfo.Local.GetUtcOffset(holiday.Data.GetValueOrDefault().Date).TotalMilliseconds + 5 * 3600000L;
                holidayJson.end = (long)(holiday.Data.GetValueOrDefault().Date - init).TotalMilliseconds + (int)TimeZoneInfo.Local.GetUtcOffset(holiday.Data.GetValueOrDefault().Date).TotalMilliseconds + 5 * 3600000L;
                holidayJson.title = holiday.Nome;
                holidayJson.@class = "sg-holidays";
                holidayJson.type = "holiday"; //Type event - Meals, type holiday - feriado, type break - ferias
            }

            // Breaks span from Inicio to Fim, with each end put through the same
            // offset-plus-5-hours formula.
            foreach (DOFerias holidayBreak in feriasList)
            {
                var holidayBreakJson = new RefeicoesViewModel();
                view.result.Add(holidayBreakJson);
                holidayBreakJson.id = "break-" + holidayBreak.FeriasID.ToString();
                holidayBreakJson.start = (long)(holidayBreak.Inicio.GetValueOrDefault().Date - init).TotalMilliseconds + (int)TimeZoneInfo.Local.GetUtcOffset(holidayBreak.Inicio.GetValueOrDefault().Date).TotalMilliseconds + 5 * 3600000L;
                holidayBreakJson.end = (long)(holidayBreak.Fim.GetValueOrDefault().Date - init).TotalMilliseconds + (int)TimeZoneInfo.Local.GetUtcOffset(holidayBreak.Fim.GetValueOrDefault().Date).TotalMilliseconds + 5 * 3600000L;
                holidayBreakJson.title = holidayBreak.Nome;
                holidayBreakJson.@class = "sg-school-breaks";
                holidayBreakJson.type = "break"; //Type event - Meals, type holiday - feriado, type break - ferias
            }

            // AllowGet lets the JSON be returned to GET requests.
            return Json(view, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// The events of this week's meals, classed by their state, as GetRefeicoes gives them.
        /// </summary>
        public ActionResult GetRefeicoesSemanaAtual()
        {
            // Unlike GetRefeicoes, this does no integration check, queries only the current entity
            // and adds no holidays or breaks.
            var loggedUser = App.DB2.FindByKey<DOUtilizador>(this.UserID(), true);
            var lowestDate = DateTimeUtils.FindLowestWeekday(DayOfWeek.Monday, App.DB2.Now);
            var highestDate = DateTimeUtils.FindHighestWeekday(DayOfWeek.Sunday, App.DB2.Now);
            
            var listaParaMarcacao = new ListaParaMarcacao();
            var refCollection = listaParaMarcacao.GetByUtilizadorDatasAndByPeriodo(loggedUser, lowestDate, highestDate);

            var view = new ListaRefeicoes();
            refCollection = FillInCalendario(refCollection);
            int i = 1;
            var currentDate = App.DB2.Now.Date;

            foreach (var data in refCollection)
            {
                if (data.Periodos != null)
                {
                    data.Periodos = data.Periodos.OrderBy(o => o.Periodo.Value.TimeOfDay).ToList();
                    foreach (var value in data.Periodos)
                    {
                        var eventJson = new RefeicoesViewModel();
                        view.result.Add(eventJson);
                        eventJson.id = "event-" + value.Periodo.ID.ToString();
                        // Plain local midnight in epoch milliseconds, with no UTC offset and no 5
                        // hours, so values differ from GetRefeicoes by both.
                        eventJson.start = (long)(data.Data.Date - new DateTime(1970, 01, 01)).TotalMilliseconds;
                        eventJson.end = (long)(data.Data.Date - new DateTime(1970, 01, 01)).TotalMilliseconds;
                        eventJson.title = value.Periodo.Name;
                        eventJson.@class = "sg-meals ";

                        if (value.Agendas.Count == 0)
                            eventJson.@class += "sg-meals-not-available";

                        // This uses its own class names (not-checked, checked), and the future
                        // cases do not look at PodeComprar.
                        if (data.Data.Date < currentDate)
                        {
                            if (value.Marcadas == 0 && value.Consumidas == 0)
                                eventJson.@class += "sg-meals-not-checked";
                            else if (value.Marcadas > 0 && value.Marcadas > value.Consumidas)
                                eventJson.@class += "sg-meals-not-consumed";
                        }
                        else if (data.Data.Date >= currentDate)
                        {
                            if (value.Marcadas == 0 && value.Consumidas == 0)
                                eventJson.@class += "sg-meals-available";
                            else if (value.Marcadas > 0 && value.Consumidas == 0)
                                eventJson.@class += "sg-meals-checked";
                            else if (value.Marcadas > 0 && value.Consumidas > 0 && value.Marcadas == value.Consumidas)
                                eventJson.@class += "sg-meals-consumed";
                        }
                        i++;
                    }
                }
            }
            return Json(view, JsonRequestBehavior.AllowGet);

        }

        public ActionResult _MealsWeek()
        {
            // Casts the identity to SigeWebIdentity, so any other identity type throws
            // InvalidCastException here.
            var userId = ((SigeWebIdentity)(object)User.Identity).UserInfo.UserId;
            var loggedUser = App.DB2.FindByKey<DOUtilizador>(userId, true);
            var lowestDate = DateTimeUtils.FindLowestWeekday(DayOfWeek.Monday, App.DB2.Now);
            var highestDate = DateTimeUtils.FindHighestWeekday(DayOfWeek.Sunday, App.DB2.Now);

            var listaParaMarcacao = new ListaParaMarcacao();
            var refCollection = listaParaMarcacao.GetByUtilizadorDatasAndByPeriodo(loggedUser, lowestDate, highestDate);
            refCollection = FillInCalendario(refCollection);
            // The partial view receives the period list itself rather than JSON.
            return PartialView("~/Views/Home/_MealsWeek.cshtml", refCollection);
            
        }

        /// <summary>
        /// Fills in place and returns the same list instance; DataParaExibir becomes the day of the
        /// month, so day 7 becomes "7".
        /// </summary>
        public List<PeriodosETotais> FillInCalendario(List<PeriodosETotais> refCollection)
        {
            for (int i = 0; i < refCollection.Count; i++)
            {
                refCollection[i].DataParaExibir = (refCollection[i].Data.Day).ToString();
            }
            return refCollection;
        }

        /// <summary>
        /// Returns the menu that ListaParaMarcacao gives for one meal schedule id, as JSON on GET.
        /// </summary>
        public ActionResult GetMenuByRefeicaoAgenda(long refeicaoAgenda)
        {
            var listaParaMarcacao = new ListaParaMarcacao();
            return Json(listaParaMarcacao.GetMenu(refeicaoAgenda), JsonRequestBehavior.AllowGet);
        }
    }
}
