using System.Web.Mvc;
using QuabeLor.Core.Types;
using QuabeLor.Pages.Resources;

namespace QuabeLor.Pages.MVC
{
    /// <summary>A view model that saves itself as a row of TDO's table.</summary>
    public interface IItemViewModel<TDO>
    {
        Result<long> Save();
    }

    /// <summary>A controller of the rows of one data object: its page (Index) and the saving of an edited row (Update).</summary>
    public abstract class CrudController<TDO> : Controller where TDO : class, new()
    {
        public virtual ActionResult Index()
        {
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }

        /// <summary>Saves the posted row (when it is valid) and answers the Result as JSON.</summary>
        protected virtual ActionResult Update(IItemViewModel<TDO> viewModel)
        {
            if (!ModelState.IsValid)
                return Json(Result.Error(QuabeLorPages.CampoObrigatorio));
            var result = viewModel.Save();
            return Json(result.Ok ? Result.NewOk(result.Value) : Result.Error(result.Message));
        }
    }
}
