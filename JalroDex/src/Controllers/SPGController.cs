/*
 * Builds the Multibanco top-up screens. These are a reference page that also shows the user's
 * latest pending reference, an MB WAY page prefilled with the user's phone number, and a list of
 * top-up methods. Each action renders the same view file, as a partial for AJAX requests and in
 * full otherwise. Both payment pages take their minimum and maximum amounts from
 * App.Parametros.Multibanco.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using QuabeLor.Core;
using QuabeLor.Core.Types;
using QuabeLor.Pages;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.ViewModels;
using JalroDex.Filters;
using JalroDex.ViewModels;
using System.ComponentModel.Composition;
using JalroDex.Models;
using System.Data.SqlClient;
using QuabeLor.Core.DataObjects;
using QuabeLor.Pages.MVC;
using Kendo.Mvc.UI;
using QuabeLor.Pages.Extensions;
using Newtonsoft.Json;
using System.Net.Http;

namespace JalroDex.Controllers
{
    public class SPGController : Controller
    {

        #region "Menus"
        public ActionResult CarregarMB()
        {
            // Picks the newest document of this user with Provider 4, state Pending, a non-empty
            // TransactionID and a date within the last six days. Older references are never shown.
            var referencia = App.DB2.Query<DODocumentoAPI>().Where(" Provider = 4 AND Data > DATEADD(d, -6, getdate()) AND Estado = 'Pending' AND len(TransactionID) > 0 AND refUtilizador = @UtilizadorID").Parameters(new { UtilizadorID = this.UserID() }).OrderByDescending("Data").FirstOrDefault();

            ViewBag.HaveReferencias = false;
            if (referencia != null)
            {
                ViewBag.HaveReferencias = true;

                // Valor is divided by 100 before currency formatting, so 1050 is shown as 10.50 in
                // the current culture's currency format.
                decimal amount = Convert.ToDecimal(referencia.Valor);
                ViewBag.Entidade = referencia.Entidade;
                ViewBag.Referencia = referencia.Referencia;
                ViewBag.Montante = (amount / 100).ToString("C");
                // The expiry shown is the document date plus six days, matching the six-day window
                // of the query above.
                ViewBag.DataValidade = referencia.Data.GetValueOrDefault().AddDays(6).ToShortDateString();
            }

            var viewModel = new CarregarMBTiposViewModel()
            {
                TipoCarregamento = new TiposCarregamentoVM
                {
                    Tipo = TiposCarregamentosMultibanco.SPG,
                    ValorMinimo = Convert.ToDecimal(App.Parametros.Multibanco.MontanteMinimo),
                    ValorMaximo = Convert.ToDecimal(App.Parametros.Multibanco.MontanteMaximo)
                }
            };



            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Charging/SPG/_REFERENCE.cshtml", viewModel);

            return View("~/Views/Charging/SPG/_REFERENCE.cshtml", viewModel);
        }

        public ActionResult CarregarMBWay()
        {
            // Here the user comes from App.Operador.UserId, not from the UserID() extension used
            // in the other actions.
            var user = DOUtilizador.GetById(App.Operador.UserId);
            var refUser = DOReferenciaUtilizador.GetAtivoByUtilizador(user.ID);

            // The phone field is empty when the user has no custom record; otherwise it takes
            // TelemovelMBWay.
            var viewModel = new CarregarMBTiposViewModel()
            {
                TipoCarregamento = new TiposCarregamentoVM
                {
                    Tipo = TiposCarregamentosMultibanco.MB_WAY,
                    ValorMinimo = Convert.ToDecimal(App.Parametros.Multibanco.MontanteMinimo),
                    ValorMaximo = Convert.ToDecimal(App.Parametros.Multibanco.MontanteMaximo),
                    NumeroTelemovel = user.GetCustomUtilizador() == null ? "" : user.GetCustomUtilizador().TelemovelMBWay
                }
            };


            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Charging/SPG/_MBWay.cshtml", viewModel);

            return View("~/Views/Charging/SPG/_MBWay.cshtml", viewModel);
        }

        public ActionResult MetodosCarregamento()
        {
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Charging/SPG/_MetodosCarregamento.cshtml");

            return View("~/Views/Charging/SPG/_MetodosCarregamento.cshtml");
        }
        #endregion
    }
}
