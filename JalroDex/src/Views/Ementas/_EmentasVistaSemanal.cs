/*
 * Renders a week of scheduled meals as HTML: a header row of meal periods, then one row per day in
 * the model, where each period gets a column holding one item per schedule entry and refectory.
 * The period columns are worked out once from every day's schedule entries, then fetched and
 * sorted by start time. That one list drives both the header and every day row, so the columns
 * line up. Each meal item carries data attributes with price, date, IDs and reserved quantities
 * for page script to read. It also embeds a jQuery call that loads its allergen details into an
 * element whose id is built from the same values. Two static helpers format the weekday name and
 * the day number shown in each day header.
 */
namespace JalroDex.Views.Ementas
{
    #line 1 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using System.IO;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using System.Linq;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using System.Web.Routing;

    #line default
    #line hidden
    using QuabeLor.Core.Utils;
    
    #line 16 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using MioResources;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using SIGE.Business;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using SIGE.Business.Apps;
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using SIGE.Business.Data;
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using SIGE.Business.Logica.Autenticacao;
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
using SIGE.Business.Logica.Refeicoes;
    
    #line default
    #line hidden
    
    /// <summary>
    /// _EmentasVistaSemanal
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Ementas/_EmentasVistaSemanal.cshtml")]
    public class _EmentasVistaSemanal : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<SIGE.Business.Logica.Refeicoes.AgendasETotais>>
    {
        
        #line 278 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
  
    /// <summary>
    /// Maps the date's DayOfWeek to the matching localized resource string, so a Monday yields
    /// Strings.Segunda and a Sunday Strings.Domingo. The empty initial value is returned only if
    /// DayOfWeek falls outside the seven listed cases.
    /// </summary>
    public static string GetCustomWeekdayName(DateTime date)
    {
        var day = "";

        switch (date.DayOfWeek)
        {
            case DayOfWeek.Sunday:
                day = Strings.Domingo;
                break;
            case DayOfWeek.Monday:
                day = Strings.Segunda;
                break;
            case DayOfWeek.Tuesday:
                day = Strings.Terca;
                break;
            case DayOfWeek.Wednesday:
                day = Strings.Quarta;
                break;
            case DayOfWeek.Thursday:
                day = Strings.Quinta;
                break;
            case DayOfWeek.Friday:
                day = Strings.Sexta;
                break;
            case DayOfWeek.Saturday:
                day = Strings.Sabado;
                break;
        }

        return day;
    }

    /// <summary>
    /// Pads the day of the month to two digits for the day header: day 7 becomes "07", while day 15
    /// is returned as "15". Month and year play no part.
    /// </summary>
    public static string GetTwoDigitDay(DateTime date)
    {
        return date.Day < 10 ? "0" + date.Day : date.Day.ToString();
    }

    #line default
    #line hidden
        
        public _EmentasVistaSemanal()
        {
        }
        
        #line 311 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
 /// <summary>
 /// Writes markup in a fixed order: the period header row first, then one row per model entry in
 /// model order. Both parts walk the same sorted periodos list, so the period list and column width
 /// below must be complete before any markup is written.
 /// </summary>
 public override void Execute()
{
    

    #line default
    #line hidden
    
    #line 313 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
 
    // The identity is cast directly, so a request whose identity is of another type throws
    // InvalidCastException. The as-cast yields null for any other user-info type, and the
    // AccountSelected access on the next line would then throw NullReferenceException.
    PortalUserInfo userInfo = ((SigeWebIdentity)User.Identity).UserInfo as PortalUserInfo;

    bool mostraRefeicoesAgrupadas = DOUtilizador.HasRefeicoesMultiplas(userInfo.AccountSelected);

    // Collects the period ID of every schedule entry across all days. Days whose Agendas is null
    // add an empty list instead of throwing, and Distinct drops repeats, so a period used on five
    // days appears once. The query is deferred and runs when the loop below enumerates it.
    var ids = Model.SelectMany(i => i.Agendas != null ? i.Agendas.Select(j => j.Periodo.ID).ToList() : new List<long>()).Distinct();

    var periodos = new List<DOProdPeriodo>();

    // Each distinct period is looked up on its own, one GetPeriodo call per ID, in the order
    // Distinct yields them.
    foreach (var id in ids)
    {
        var probPeriodo = DOProdPeriodo.GetPeriodo(id);
        periodos.Add(probPeriodo);
    }

    // Sorting by start time fixes the left-to-right column order. The header loop and every day's
    // period loop reuse this same list, which keeps each day's cells under the matching header.
    periodos = periodos.OrderBy(i => i.HoraInicio).ToList();

    int col = 0;

    // Splits the 12 grid columns evenly with integer division. For example, 3 periods give col 4
    // (col-sm-4), 5 periods give 2 with two columns left over, and more than 12 give 0. The guard
    // keeps col at 0 and avoids division by zero when no day has any schedule entries.
    if (periodos.Count != 0)
    {
        col = Convert.ToInt32(12/periodos.Count());
    }

    #line default
    #line hidden
    WriteLiteral("\r\n\r\n");

    WriteLiteral("\r\n<div");

    // The period header row is hidden on extra-small and small screens. On those sizes each period
    // column repeats its own name instead, through the visible-xs visible-sm span further down.
    WriteLiteral(" class=\"col-xs-12 col-sm-10 meal-time-container sg-no-padding hidden-xs hidden-sm c" +
    "ol-sm-offset-1\"");

    WriteLiteral(">\r\n    <div");

    WriteLiteral(" class=\"sg-scheduled-right-container\"");

    WriteLiteral(">\r\n");

    
    #line 356 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
         // One header cell per sorted period, each sized with the shared col value. With no
         // periods, the container is written with nothing inside it.
         foreach (var periodo in periodos)
        {

    #line default
    #line hidden
    WriteLiteral("            <div");

    // Builds class="col-xs-12 col-sm-{col} sg-no-padding"; with three periods this yields
    // col-sm-4.
    WriteAttribute("class", Tuple.Create(" class=\"", 2120), Tuple.Create("\"", 2167)
    
    #line 358 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
          , Tuple.Create(Tuple.Create("", 2128), Tuple.Create("col-xs-12", 2128), true)
    
    #line default
    #line hidden
, Tuple.Create(Tuple.Create(" ", 2137), Tuple.Create("col-sm-", 2138), true)
    , Tuple.Create(Tuple.Create("", 2145), Tuple.Create<System.Object, System.Int32>(col
    
    #line 358 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                            , 2145), false)
    , Tuple.Create(Tuple.Create(" ", 2153), Tuple.Create("sg-no-padding", 2154), true));

    WriteLiteral(">\r\n                <div");

    WriteLiteral(" class=\"sg-scheduled-right-container-title text-center meal-time-header\"");

    WriteLiteral(">\r\n                    <h2");

    WriteLiteral(" class=\"text-uppercase\"");

    WriteLiteral(">");

    
    #line 360 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                // Write HTML-encodes the period name, so markup
                                                // characters in it show as text.
                                                Write(periodo.Nome);

    
    #line default
    #line hidden
    WriteLiteral("</h2>\r\n                </div>\r\n            </div>\r\n");

    
    #line 363 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
        }

    

    #line default
    #line hidden
    WriteLiteral("    </div>\r\n</div>\r\n\r\n");

    
    #line 367 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
int rowIndex = 0; 

    #line default
    #line hidden
    WriteLiteral("\r\n\r\n");

    
    #line 369 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
 // Each model entry becomes one day row. Days are written in the order the model lists them; no
 // sorting by date happens here.
 foreach (var meal in Model)
{

    #line default
    #line hidden
    WriteLiteral("    <div");

    WriteLiteral(" class=\"row day-row\"");

    WriteLiteral(">\r\n        <div");

    WriteLiteral(" class=\"col-xs-12 col-sm-12\"");

    WriteLiteral(">\r\n            <div");

    // The day header gets the extra no-margin-top class only when Agendas is null. An empty but
    // non-null list keeps the margin.
    WriteAttribute("class", Tuple.Create(" class=\"", 2566), Tuple.Create("\"", 2660)
    
    #line 372 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
            , Tuple.Create(Tuple.Create("", 2574), Tuple.Create("sg-scheduled-left-container", 2574), true)
    
    #line default
    #line hidden
, Tuple.Create(Tuple.Create(" ", 2601), Tuple.Create("day-header", 2602), true)
    , Tuple.Create(Tuple.Create("", 2612), Tuple.Create<System.Object, System.Int32>(
                             (meal.Agendas == null) ? " no-margin-top":""
    
    #line 372 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                  , 2612), false)
);

    WriteLiteral(">\r\n                <h5");

    WriteLiteral(" class=\"text-uppercase\"");

    WriteLiteral(">");

    
    #line 373 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                               // The weekday name and the padded day number come from the two
                               // helpers above. For a Monday the 7th, this shows the Segunda
                               // resource text followed by " - Dia 07".
                               Write(GetCustomWeekdayName(meal.Data));

    
    #line default
    #line hidden
    WriteLiteral(" - <span>Dia ");

    
    #line 373 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                 Write(GetTwoDigitDay(meal.Data));

    
    #line default
    #line hidden
    WriteLiteral("</span></h5>\r\n            </div>\r\n        </div>\r\n\r\n");

    
    #line 376 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
         // A null Agendas yields one full-width "no schedule" message for the whole day. In that
         // case no period columns are written for the day at all.
         if (meal.Agendas == null)
        {

    #line default
    #line hidden
    WriteLiteral("            <div");

    WriteLiteral(" class=\"sg-scheduled-right-container no-border meal-time-container\"");

    WriteLiteral(">\r\n                <div");

    WriteLiteral(" class=\"col-xs-12 col-sm-12 sg-no-padding\"");

    WriteLiteral(">\r\n                    <div");

    WriteLiteral(" class=\"sg-scheduled-right-container-title text-center meal-time-header\"");

    WriteLiteral(">\r\n                        <h2");

    WriteLiteral(" class=\"text-uppercase no-meals\"");

    WriteLiteral(">");

    
    #line 380 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                            Write(Strings.NaoExisteAgenda);

    
    #line default
    #line hidden
    WriteLiteral("</h2>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n");

    
    #line 384 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
        }
     else
        {
            

    #line default
    #line hidden
    
    #line 386 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
             // Walks the shared sorted period list rather than the day's own entries. Every period
             // therefore gets a cell in the same position as its header, even on days that lack
             // that period.
             foreach (var periodo in periodos)
            {
                // Keeps only this day's entries for the current period. The query is deferred, so
                // it is enumerated once by Any and again by the foreach below.
                var selectedByPeriodo = meal.Agendas.Where(p => p.Periodo.ID == periodo.ID);
                
    #line default
    #line hidden
    
    #line 389 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                  
                    // A period with entries gets a column of meal items. A period without entries
                    // gets a placeholder "no schedule" cell of the same width, which keeps later
                    // columns aligned.
                    if (selectedByPeriodo.Any())
                    {

    #line default
    #line hidden
    WriteLiteral("                    <div");

    // Builds class="col-xs-12 col-md-{col} " for the period column, so three periods give
    // col-md-4.
    WriteAttribute("class", Tuple.Create(" class=\"", 3554), Tuple.Create("\"", 3588)
    
    #line 392 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
              , Tuple.Create(Tuple.Create("", 3562), Tuple.Create("col-xs-12", 3562), true)
    
    #line default
    #line hidden
, Tuple.Create(Tuple.Create(" ", 3571), Tuple.Create("col-md-", 3572), true)
    , Tuple.Create(Tuple.Create("", 3579), Tuple.Create<System.Object, System.Int32>(col
    
    #line 392 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                       , 3579), false)
    , Tuple.Create(Tuple.Create(" ", 3587), Tuple.Create("", 3587), true));

    WriteLiteral(">\r\n                        <span");

    // Shown only on extra-small and small screens, where the header row is hidden, so the column
    // still shows its period name.
    WriteLiteral(" class=\"visible-xs visible-sm\"");

    WriteLiteral(" style=\"font-weight: bold; padding-left: 10px;padding-top:30px\"");

    WriteLiteral(">");

    
    #line 393 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                                     Write(periodo.Nome);

    
    #line default
    #line hidden
    WriteLiteral("</span>\r\n");

    
    #line 394 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                        // Each schedule entry of this period is expanded once per refectory, so an
                        // entry with three refectories yields three meal items.
                        foreach (var day in selectedByPeriodo)
                        {
                            // Total booked for this date and period, written unchanged to every
                            // item produced from this entry.
                            int marcadasByPeriodoData = day.TotalMarcadasDataPeriodo;

                            foreach (var refeitorio in day.Refeitorios)
                            {
                                // Only refectories whose Value is true carry the entry's booked
                                // count; the rest get 0. For example, with Marcadas 2 a true
                                // refectory reports 2 and a false one reports 0.
                                int quantidadeReservada = refeitorio.Value ? day.Marcadas : 0;

    #line default
    #line hidden
    WriteLiteral("                                <div");

    WriteLiteral(" class=\"col-xs-12 meal-item\"");

    WriteLiteral("\r\n                                     data-preco=\"");

    
    #line 401 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                            // The decimal separator is forced to a dot for page
                                            // script, so a formatted "3,50" is written as "3.50".
                                            Write(FormatUtils.DecimalNumber(day.Preco).Replace(',', '.'));

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-data=\"");

    
    #line 402 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                           // Day-month-year with a 24-hour time, the layout page
                                           // script will find in data-data.
                                           Write(day.Data.ToString("dd-MM-yyyy HH:mm:ss"));

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-agenda-id=\"");

    
    #line 403 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                Write(day.ID);

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-periodo-id=\"");

    
    #line 404 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                  Write(day.Periodo.ID);

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-refeitorio-id=\"");

    
    #line 405 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                    Write(refeitorio.ID);

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-periodo-name=\"");

    
    #line 406 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                     Write(day.Periodo.Name);

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-produto-id=\"");

    
    #line 407 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                   Write(day.Produto.ID);

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-produto-name=\"");

    
    #line 408 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                     Write(day.Produto.Name);

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-previamente-marcadas=\"");

    
    #line 409 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                           // data-previamente-marcadas and
                                                           // data-quantidade-para-marcar both receive the same
                                                           // reserved count, so the two are equal when the page
                                                           // is first rendered.
                                                           Write(quantidadeReservada);

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-quantidade-para-marcar=\"");

    
    #line 410 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                               Write(quantidadeReservada);

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-marcadas-by-periodo-data=\"");

    
    #line 411 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                               Write(marcadasByPeriodoData);

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral("\r\n                                     data-entidade=\"");

    
    #line 412 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                Write(day.EntidadeID);

    
    #line default
    #line hidden
    WriteLiteral("\"");

    WriteLiteral(">\r\n\r\n");

    
    #line 414 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                    // Sets the price shown on the item. If something is reserved,
                                    // it is the reserved quantity times the unit price; otherwise
                                    // it is the unit price alone. With Preco 3.50, 2 reserved
                                    // shows 7.00 and 0 reserved shows 3.50.
                                    decimal preocTotal = quantidadeReservada > 0
                                        ? quantidadeReservada * day.Preco
                                        : day.Preco;

    
    #line default
    #line hidden
    WriteLiteral("\r\n\r\n                                    <div");

    WriteLiteral(" class=\"details\"");

    WriteLiteral(" style=\"margin: 10px 0 0\"");

    WriteLiteral(">\r\n                                        <div");

    WriteLiteral(" class=\"name\"");

    WriteLiteral(">\r\n");

    WriteLiteral("                                            ");

    
    #line 419 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                       Write(day.Produto.Name);

    
    #line default
    #line hidden
    WriteLiteral("\r\n                                        </div>\r\n                                        <div");

    WriteLiteral(" class=\"location \"");

    WriteLiteral(">");

    
    #line 421 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                       Write(refeitorio.Name);

    
    #line default
    #line hidden
    WriteLiteral("</div>\r\n                                    </div>\r\n\r\n");

    
    #line 424 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                    // The visible price block is written only when
                                    // DOLicenca.IsRalvoVan() returns false. The item's data-preco
                                    // attribute above is written either way.
                                    if (!DOLicenca.IsRalvoVan())
                                    {

    #line default
    #line hidden
    WriteLiteral("                                        <div");

    WriteLiteral(" class=\"pull-right right-side\"");

    WriteLiteral(">\r\n                                            <div");

    WriteLiteral(" class=\"price-container single-meal\"");

    WriteLiteral(">\r\n                                                <div");

    WriteLiteral(" class=\"price\"");

    WriteLiteral(">");

    
    #line 427 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                         // The {0:C} format uses the current culture's
                                                                         // currency symbol and decimal places.
                                                                         Write(string.Format("{0:C}", preocTotal));

    
    #line default
    #line hidden
    WriteLiteral("</div>\r\n                                            </div>\r\n                                        </div>\r\n");

    
    #line 429 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                    }

    
    #line default
    #line hidden
    // The details container starts hidden; the load callback further down reveals it after the
    // allergen content arrives.
    WriteLiteral("\r\n                                    <div");

    WriteLiteral(" class=\"col-xs-12 col-md-12 meal-details\"");

    WriteLiteral(" style=\"display: none\"");

    WriteLiteral(">\r\n                                        <div");

    WriteLiteral(" class=\"meal-detail\"");

    // The element id joins agenda ID, entity ID, refectory ID, period ID, product ID and the
    // formatted date with underscores. The script below builds its selector from the same values
    // in the same order, so any change here must be mirrored there.
    WriteAttribute("id", Tuple.Create(" id=\"", 6424), Tuple.Create("\"", 6550)
    
    #line 431 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                  , Tuple.Create(Tuple.Create("", 6429), Tuple.Create<System.Object, System.Int32>(day.ID
    
    #line default
    #line hidden
    , 6429), false)
    , Tuple.Create(Tuple.Create("", 6441), Tuple.Create("_", 6441), true)
    
    #line 431 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
         , Tuple.Create(Tuple.Create("", 6442), Tuple.Create<System.Object, System.Int32>(day.EntidadeID
    
    #line default
    #line hidden
    , 6442), false)
    , Tuple.Create(Tuple.Create("", 6462), Tuple.Create("_", 6462), true)
    
    #line 431 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                              , Tuple.Create(Tuple.Create("", 6463), Tuple.Create<System.Object, System.Int32>(refeitorio.ID
    
    #line default
    #line hidden
    , 6463), false)
    , Tuple.Create(Tuple.Create("", 6479), Tuple.Create("_", 6479), true)
    
    #line 431 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                      , Tuple.Create(Tuple.Create("", 6480), Tuple.Create<System.Object, System.Int32>(periodo.ID
    
    #line default
    #line hidden
    , 6480), false)
    , Tuple.Create(Tuple.Create("", 6493), Tuple.Create("_", 6493), true)
    
    #line 431 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                                                , Tuple.Create(Tuple.Create("", 6494), Tuple.Create<System.Object, System.Int32>(day.Produto.ID
    
    #line default
    #line hidden
    , 6494), false)
    , Tuple.Create(Tuple.Create("", 6514), Tuple.Create("_", 6514), true)
    
    #line 431 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                                                                , Tuple.Create(Tuple.Create("", 6515), Tuple.Create<System.Object, System.Int32>(day.Data.ToString("yyyymmdd")
    
    #line default
    #line hidden
    , 6515), false));

    // The inline script runs as the item is parsed. The element with the id just written therefore
    // already exists when jQuery looks it up.
    WriteLiteral(">\r\n                                            <script>\r\n                                                $(\"#");

    
    #line 433 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                    Write(day.ID);

    
    #line default
    #line hidden
    WriteLiteral("_");

    
    #line 433 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                             Write(day.EntidadeID);

    
    #line default
    #line hidden
    WriteLiteral("_");

    
    #line 433 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                              Write(refeitorio.ID);

    
    #line default
    #line hidden
    WriteLiteral("_");

    
    #line 433 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                                              Write(periodo.ID);

    
    #line default
    #line hidden
    WriteLiteral("_");

    
    #line 433 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                                                        Write(day.Produto.ID);

    
    #line default
    #line hidden
    WriteLiteral("_");

    
    #line 433 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                                                                         // Uses the same date format string as the id
                                                                                                                         // attribute above, so the selector and the id match
                                                                                                                         // exactly.
                                                                                                                         Write(day.Data.ToString("yyyymmdd"));

    
    #line default
    #line hidden
    WriteLiteral("\").load(\r\n                                                    \"");

    
    #line 434 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                     // The allergen URL is the route for GetAlergenicos
                                                     // on ScheduledMeals, with this entry's agenda ID and
                                                     // entity ID appended as the refRefeicaoAgenda and
                                                     // entidadeID query values.
                                                     Write(Url.Action("GetAlergenicos", "ScheduledMeals"));

    
    #line default
    #line hidden
    WriteLiteral("?refRefeicaoAgenda=\" + ");

    
    #line 434 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                                                          Write(day.ID);

    
    #line default
    #line hidden
    WriteLiteral(" + \"&entidadeID=\" + ");

    
    #line 434 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                                                                        Write(day.EntidadeID);

    
    #line default
    #line hidden
    // After the load completes, a 600 ms timer shows every meal-details block that contains a
    // meal-detail, hides all .k-loading-mask elements and shows #load-meals. These selectors cover
    // the whole page, so each item's callback acts on all items, not only its own.
    WriteLiteral(",\r\n                                                    function() {\r\n\r\n                                                        setTimeout(function() {\r\n                                                            $(\".meal-detail\").closest(\".meal-details\").show();\r\n                                                            $(\".k-loading-mask\").hide();\r\n                                                            $(\"#load-meals\").show();\r\n                                                        },600);\r\n                                                    });\r\n                                            </script>\r\n                                        </div>\r\n                                    </div>\r\n                                </div>\r\n");

    
    #line 446 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                            }
                        }
                    
    #line default
    #line hidden
    // Closes the period column opened for this period's meal items.
    WriteLiteral("                    </div>\r\n");

    
    #line 448 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                    }
                    else
                    {

    #line default
    #line hidden
    WriteLiteral("                    <div");

    WriteLiteral(" class=\"sg-scheduled-right-container no-border meal-time-container\"");

    WriteLiteral(">\r\n                        <div");

    // The placeholder cell uses col-sm-{col} like the header cells, so a missing period keeps its
    // header's width.
    WriteAttribute("class", Tuple.Create(" class=\"", 7981), Tuple.Create("\"", 8028)
    
    #line 450 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                  , Tuple.Create(Tuple.Create("", 7989), Tuple.Create("col-xs-12", 7989), true)
    
    #line default
    #line hidden
, Tuple.Create(Tuple.Create(" ", 7998), Tuple.Create("col-sm-", 7999), true)
    , Tuple.Create(Tuple.Create("", 8006), Tuple.Create<System.Object, System.Int32>(col
    
    #line 450 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                       , 8006), false)
    , Tuple.Create(Tuple.Create(" ", 8014), Tuple.Create("sg-no-padding", 8015), true));

    WriteLiteral(">\r\n                            <div");

    WriteLiteral(" class=\"sg-scheduled-right-container-title text-center meal-time-header\"");

    WriteLiteral(">\r\n                                <h2");

    WriteLiteral(" class=\"text-uppercase no-meals\"");

    WriteLiteral(">");

    
    #line 452 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                                                                                // Same localized "no schedule" text as the whole-day
                                                                                // message, here scoped to one period column.
                                                                                Write(Strings.NaoExisteAgenda);

    
    #line default
    #line hidden
    WriteLiteral("</h2>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n");

    
    #line 455 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
                    }
                

    #line default
    #line hidden
    
    #line 456 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
            }
        }

    
    #line default
    #line hidden
    // Closes the day-row div opened for this day, after all its period columns.
    WriteLiteral("    </div>\r\n");

    
    #line 459 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
}

    #line default
    #line hidden
    WriteLiteral("\r\n<script>\r\n\r\n</script>");

    
    #line 467 "..\..\Views\Ementas\_EmentasVistaSemanal.cshtml"
      
}

    #line default
    #line hidden
    
    }
}
#pragma warning restore 1591
