/*
 * Serves the menu pages: Index either embeds HTML downloaded from a remote page or renders the
 * regular view with the requested date, and _EmentasVistaSemanal returns a partial view with one
 * week of agenda entries for the current user. The weekly list is queried only inside a switched
 * entity context, and FillInCalendario then stamps each entry with a display date before
 * rendering.
 */
using System.Collections.Generic;
using System.Net;
using System.Web.Mvc;
using Newtonsoft.Json;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Logica.Refeicoes;
using JalroDex.Enums;
using JalroDex.Filters;

namespace JalroDex.Controllers
{
    [Authorize]
    public class EmentasController : Controller
    {
        public ActionResult Index(System.DateTime? targetDate)
        {
            // When IsPRINEBEX holds, the page body is downloaded on every request instead of built
            // from local data, and a failed download throws out of the action.
            if(DOLicenca.IsPRINEBEX())
            {
                string html = "";
                using (WebClient client = new WebClient())
                {
                    html = client.DownloadString("https://refeicoes.example/ementas/embed.php");
                    // Only this exact jQuery script tag is removed from the downloaded markup; any
                    // other spelling of the tag stays in.
                    html = html.Replace("<script src=\"https://ajax.googleapis.com/ajax/libs/jquery/3.5.1/jquery.min.js\"></script>", "");
                }
                ViewBag.EmbedHTML = html;
                return View("IndexPRINEBEX");
            }
            else
            {
                ViewBag.TargetDate = targetDate;
                return View();
            }
        }

        [MenuType(MainMenuTipos.Ementas)]
        public ActionResult _EmentasVistaSemanal(System.DateTime targetDate, [SIGE.Business.Apps.Security.ParameterValidation(QuabeLor.Core.DataObjects.FilterTypes.ReadOnly)] long? refeitorioID, long? entidadeID)
        {
            if (App.Parametros.Integracao.IntegracaoSIGAActiva)
                return new HttpUnauthorizedResult();

            DOUtilizador user=App.DB2.FindByKey <DOUtilizador>(this.UserID(), true);
            // inicio and fim bound the range passed to GetByUtilizadorDatas, derived from
            // targetDate with Monday and Sunday as the week limits.
            System.DateTime inicio = QuabeLor.Core.Utils.DateTimeUtils.FindLowestWeekday(System.DayOfWeek.Monday, targetDate);
            System.DateTime fim = QuabeLor.Core.Utils.DateTimeUtils.FindHighestWeekday(System.DayOfWeek.Sunday, targetDate);

            ListaParaMarcacao lista = new ListaParaMarcacao();
            List<AgendasETotais> refCollection = new List<AgendasETotais>();
            // Without entidadeID no query runs, and the partial view gets an empty list.
            if (entidadeID != null)
            {
                // The entity is looked up by ID in ConnectionList, and the agenda query runs only
                // within this using scope.
                using (App.ChangeEntidade(App.ConnectionList.Find(x => x.ID == entidadeID)))
                {
                    refCollection = lista.GetByUtilizadorDatas(user, inicio, fim, refeitorioID:refeitorioID);               
                }
            }

            refCollection = FillInCalendario(refCollection);

            return PartialView("_EmentasVistaSemanal", refCollection);
        }

        public List<AgendasETotais> FillInCalendario(List<AgendasETotais> refCollection)
        {
            // Updates the items in place and returns the same list, with each date shown as
            // day-month-year.
            for (int index=0; index<refCollection.Count; index++)
            {
                refCollection[index].DataParaExibir = refCollection[index].Data.ToString("dd-MM-yyyy");
            }

            return refCollection;
        }
    }
}
