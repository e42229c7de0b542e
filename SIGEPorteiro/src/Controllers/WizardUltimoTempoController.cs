/*
 * Backs the UltimoTempo wizard. Index hands out an empty UltimoTempoWizardModel inside a partial
 * form, and ValidarSubmeter turns a posted model into a DOUltimoTempo record and saves it. Del
 * soft-deletes a record by ID. Every answer goes back as JSON, so the calling page gets either the
 * result of the save or an Ok=false result carrying the first validation message.
 */
using SIGE.Business.Data;
using SIGEPorteiro.Models.Wizards;
using SIGEPorteiro.ViewModels;
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI;
using System.ComponentModel.Composition;
using System.Web.SessionState;
using SIGE.Business.Apps;
using NLog;
using QuabeLor.Core.Types;
using SIGE.Business.Logica.Acessos;

namespace SIGEPorteiro.Controllers
{
    [Authorize()]
    [SessionState(SessionStateBehavior.ReadOnly)]
    [Export(typeof(IController))]
    public class WizardUltimoTempoController : Controller
    {
        Logger Log = LogManager.GetCurrentClassLogger();

        public ActionResult ValidarSubmeter(UltimoTempoWizardModel model)
        {
            if (ModelState.IsValid)
            {
                // Datas is taken from App.DB2.Now, never from the posted model.
                var data=new DOUltimoTempo()
                {
                    ID=model.UltimoTempoID,
                    refProfessor=model.ProfessorID,
                    refTurma=model.TurmaID,
                    Datas=App.DB2.Now,
                    Inicio=model.Inicio,
                    Fim=model.Fim
                };

                return Json(App.DB2.Save(data), JsonRequestBehavior.AllowGet);
            }
            else
            {
                var r = new Result<AccessResult>()
                {
                    Ok = false,
                    Message = ModelState.Values.SelectMany(x => x.Errors).Select(x => x.ErrorMessage).FirstOrDefault()                   
                };
                return Json(r, JsonRequestBehavior.AllowGet);
            }
        }

        public ActionResult Index()
        {
            return PartialView("_UltimoTempolWizardForm", new UltimoTempoWizardModel());
        }

        [HttpPost()]
        public ActionResult Del(long id)
        {
            return Json( App.DB2.SoftDelete<DOUltimoTempo>(id));
        }
    }
}
