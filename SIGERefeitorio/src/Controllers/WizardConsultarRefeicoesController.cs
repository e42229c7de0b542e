/*
 * Controller that only opens the form for the meal-consultation wizard as a partial view. It holds
 * no state and reads no data itself; authentication is required through Authorize.
 */
#region Using directives

using SIGE.Pages;
using System;
using System.Web;
using System.Web.Mvc;
using System.ComponentModel.Composition;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using SIGERefeitorio.Models;

using QuabeLor.Core.Types;
using QuabeLor.Pages;
using SIGE.Business.Data;
using SIGERefeitorio.ViewModels;
using System.Data.Common;
using SIGE.Business.Apps;

using SIGE.Business.Data.Projections;
#endregion

namespace SIGERefeitorio.Controllers
{
    [Authorize]
    public class WizardConsultarRefeicoesController : Controller
    {

        public ActionResult Index()
        {
            // Returned as a partial so the form renders inside its host container.
            return PartialView("_WizardConsultarRefeicoesForm");
        }
    }

}
