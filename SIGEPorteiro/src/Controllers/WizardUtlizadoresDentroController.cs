/*
 * Feeds a Kendo grid with users whose latest access record at a location has AcessoTipo 1. One
 * subquery takes the highest record ID for each user and location. A second subquery keeps those
 * records only when their type is 1. The user search, filtered by group, class and text, is joined
 * to them and to the location for its name, and the Kendo request drives paging, sorting and
 * filtering of the converted rows.
 */
using Kendo.Mvc.UI;
using QuabeLor.Pages.Extensions;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGEPorteiro.ViewModels;
using System;
using System.Linq;
using System.Web.Mvc;
using System.ComponentModel.Composition;
using System.Web.SessionState;
using Kendo.Mvc.Extensions;


namespace SIGEPorteiro.Controllers
{
    [Authorize()]
    [Export(typeof(IController))]
    public class WizardUtlizadoresDentroController : Controller
    {
        public ActionResult Index()
        {
            return PartialView("_UtilizadoresDentrolWizardForm", new UtilizadoresDentroViewModel());
        }

        public ActionResult Read([DataSourceRequest] DataSourceRequest request,
            long? grupoID, long? turmaID, string search)
        {
            // Grouping by both user and location means the same user can appear once for each
            // location.
            var queryAcesso = App.DB2.Query<DOAcessoLocalUtilizador>()
                .Columns("Max(regAcessoLocalUtilizador.ID) as ID", "regAcessoLocalUtilizador.refUtilizador", "regAcessoLocalUtilizador.refAcessoLocal")                
                .GroupBy("refUtilizador", "refAcessoLocal")
                ;

            // Example: user 5 has records 10 (type 1) and 14 (type 2) at location 2. The maximum
            // is 14, and its type isn't 1, so user 5 is dropped for that location.
            var queryAcesso2 = App.DB2.Query<DOAcessoLocalUtilizador>()
                .InnerJoin(queryAcesso, "ultimos", "ultimos.ID=regAcessoLocalUtilizador.ID and AcessoTipo=1")
                .Columns("regAcessoLocalUtilizador.refUtilizador", "regAcessoLocalUtilizador.refAcessoLocal", "regAcessoLocalUtilizador.Data")
                ;

            var query = DOUtilizador.GetUtilizadoresPesquisa(grupoID, turmaID, search)
                .InnerJoin(queryAcesso2, "ultimoAcesso", "tblUtilizador.UtilizadorID =ultimoAcesso.refUtilizador")
                .InnerJoin<DOAcessoLocal>("ultimoAcesso.refAcessoLocal=tblAcessoLocal.ID","",true,true)
                .Columns("tblUtilizador.UtilizadorID as ID", "tblUtilizador.Processo as Processo", "tblCartao.CardNumber as CardNumber",
                "tblUtilizador.NomeCompleto as Nome",
                "tblAcessoLocal.Nome as Local", "ultimoAcesso.Data");
            return Json(query.Convert<UtilizadoresDentroViewModel>().ToDataSourceResult(request,false), JsonRequestBehavior.AllowGet);
        }
    }
}
