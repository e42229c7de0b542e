/*
 * Shows and saves the current user's MobiBrivoza authorization and reuses CrudController for
 * persistence. Index loads the user's existing record, or a blank one, and returns it as a partial
 * or a full view. Update forces the record onto the signed-in user before delegating to the base
 * class.
 */
using QuabeLor.Core;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Pages;
using QuabeLor.Pages.Extensions;
using QuabeLor.Pages.MVC;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using JalroDex.Models;
using JalroDex.ViewModels;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Web.Mvc;
using JalroDex.Filters;
using System.Data.SqlClient;
using System.Net.Http;
using Newtonsoft.Json;
using SIGE.Business.Logica;

namespace JalroDex.Controllers
{
    [Export(typeof(IController))]
    [Authorize]
    public class MobiBrivozaController : CrudController<DOMobiBrivozaAutorizacao>
    {
        [MenuType(Enums.MainMenuTipos.MobiBrivoza)]
        public override ActionResult Index()
        {
            var userId = this.UserID();
            var idadeUtilizador = DOUtilizador.GetIdadeUtilizador(userId);
            // FirstOrDefault yields null when the user has no record yet. In that case a new view
            // model bound to the user is shown instead.
            var aut = App.DB2.Query<DOMobiBrivozaAutorizacao>().Where("refUtilizador = @userID").Parameters(new { userID = userId }).FirstOrDefault<IvMobiBrivoza>();

            if (aut == null)
            {
                aut = new IvMobiBrivoza { refUtilizador = userId };
            }

            // ShowUsaBike is only set here, for users whose computed age is 14 or more. For
            // younger users it keeps whatever value the loaded or new model has.
            if (idadeUtilizador >= 14)
            {
                aut.ShowUsaBike = true;
            }

            if (Request.IsAjaxRequest())
                return PartialView(aut);

            return View(aut);
        }

        public ActionResult Update(IvMobiBrivoza viewModel)
        {
            // Whatever user ID and Tipo the form posts are replaced, so the saved record always
            // belongs to the signed-in user and is marked EditarDados.
            viewModel.refUtilizador = this.UserID();
            viewModel.Tipo = MobiBrivozaOrigem.EditarDados;
            return base.Update(viewModel);
        }

    }

}
