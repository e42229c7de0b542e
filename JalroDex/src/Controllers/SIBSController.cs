/*
 * Serves wallet top-up screens to signed-in users only: the Multibanco reference form, the MB WAY
 * form, and the page listing the charging methods. Each form action builds a view model with the
 * charging type and the minimum and maximum amounts from the app's Multibanco parameters. Every
 * action renders one view file, as a partial for Ajax requests and as a full view otherwise.
 */
using QuabeLor.Core.Models;
using QuabeLor.Pages;
using QuabeLor.Pages.Resources;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.ViewModels;
using SIGE.Pages;
using System.Web;
using System.Web.Mvc;
using JalroDex.ViewModels;
using QuabeLor.Core.Utils;

namespace JalroDex.Controllers
{
    [Authorize]
    public class SIBSController : Controller
    {
        #region CARREGAMENTO - MB
        /// <summary>
        /// [Ajax] carregamento de uma carteira geral 
        /// </summary>
        /// <returns></returns>
        public ActionResult CarregarMB()
        {
            // The limits are read from App.Parametros on each request and are not stored in the
            // controller.
            var viewModel = new CarregarMBTiposViewModel()
            {
                TipoCarregamento = new TiposCarregamentoVM()
                {
                    Tipo = TiposCarregamentosMultibanco.MB,
                    ValorMinimo = App.Parametros.Multibanco.MontanteMinimo,
                    ValorMaximo = App.Parametros.Multibanco.MontanteMaximo
                }
            };
            // REFERENCIA MB 

            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Charging/SIBS/_MB.cshtml", viewModel);
            else
                return View("~/Views/Charging/SIBS/_MB.cshtml", viewModel);
        }

        #endregion

        #region CARREGAMENTO - MBWAY
        /// <summary>
        /// [Ajax] carregamento de uma carteira geral 
        /// </summary>
        /// <returns></returns>
        public ActionResult CarregarMBWay()
        {
            // The logged-in operator's user record must exist, because its ID and custom data are
            // read below without a null check.
            var Utilizador = DOUtilizador.GetById(App.Operador.UserId);
            var carteira = DOReferenciaUtilizador.GetAtivoByUtilizador(Utilizador.ID);
            // The phone number prefills the MB WAY form. When there is no custom user data or no
            // number, an empty string is passed instead of null.
            var viewModel = new CarregarMBTiposViewModel()
            {
                TipoCarregamento = new TiposCarregamentoVM()
                {
                    Tipo = TiposCarregamentosMultibanco.MBWAY,
                    ValorMinimo = App.Parametros.Multibanco.MontanteMinimo,
                    ValorMaximo = App.Parametros.Multibanco.MontanteMaximo,
                    NumeroTelemovel = Utilizador.GetCustomUtilizador()?.TelemovelMBWay ?? ""
                }
            };
            // Ajax callers get only the markup to insert into the current page. Direct navigation
            // gets the same view rendered through View, with its layout.
            if (Request.IsAjaxRequest())
            {
                return PartialView("~/Views/Charging/SIBS/_MBWay.cshtml", viewModel);
            }
            else
            {
                return View("~/Views/Charging/SIBS/_MBWay.cshtml", viewModel);
            }
        }
        #endregion

        #region CARREGAMENTO -
        /// <summary>
        /// [Ajax] métodos de carregamento disponíveis
        /// </summary>
        /// <returns></returns>
        public ActionResult MetodosCarregamento()
        {
            if (Request.IsAjaxRequest())
                return PartialView("~/Views/Charging/SIBS/_MetodosCarregamento.cshtml");
            else
                return View("~/Views/Charging/SIBS/_MetodosCarregamento.cshtml");
        }
        #endregion
    }
}
