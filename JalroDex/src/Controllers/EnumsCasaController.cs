/*
 * Produces a JavaScript payload with translations of several enum types for one language. Each
 * enum is registered with EnumTranslatorDictionary through the shared Translate function, and the
 * whole set is rendered once. The output cache keeps one copy per language value.
 */
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Enums;
using System;
using System.ComponentModel.Composition;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace JalroDex.Controllers
{
    [Export(typeof(IController))]
    public class EnumsCasaController : Controller
    {
        
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// 86400 seconds is 24 hours, so a change in translations reaches clients only after the
        /// cached copy for that language expires.
        /// </summary>
        [OutputCache(Duration = 86400, VaryByParam = "language")]
        public ActionResult GetQuabelorEnums(string language)
        {
            var eTrans = new EnumTranslatorDictionary("", language);
            eTrans.Add<AppIDs>(SIGE.Business.Enums.EnumTranslator.Translate);
            eTrans.Add<QuabeLor.Core.Enums.NotificacaoCartaoTipos>(SIGE.Business.Enums.EnumTranslator.Translate);
            eTrans.Add<QuabeLor.Core.Enums.GridViewItemStateType>(SIGE.Business.Enums.EnumTranslator.Translate);
            eTrans.Add<GestorModuloIDs>(SIGE.Business.Enums.EnumTranslator.Translate);
            eTrans.Add<QuabeLor.Core.Enums.DateFilterTypes>(SIGE.Business.Enums.EnumTranslator.Translate);
            eTrans.Add<SIGE.Business.Enums.DocumentoResultTipos>(SIGE.Business.Enums.EnumTranslator.Translate);

            return JavaScript(eTrans.Render());
        }

    }
}
