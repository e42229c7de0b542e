using System.Web.Mvc;
using NLog;

namespace QuabeLor.Pages.MVC
{
    /// <summary>
    /// Several partial views answered one after the other in one response (e.g. all the client templates of a single-page
    /// application). A view that cannot be rendered (it or what it renders is missing) is left out and logged, so the others
    /// still reach the page.
    /// </summary>
    public class MultipleViewResult : ActionResult
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private readonly PartialViewResult[] _views;

        public MultipleViewResult(params PartialViewResult[] views)
        {
            _views = views;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            var response = context.HttpContext.Response;
            response.ContentType = "text/html";
            foreach (var view in _views)
            {
                var found = ViewEngines.Engines.FindPartialView(context, view.ViewName);
                if (found.View == null)
                {
                    Log.Error("MultipleViewResult: sem a vista {0}", view.ViewName);
                    continue;
                }
                using (var writer = new System.IO.StringWriter())
                {
                    try
                    {
                        found.View.Render(new ViewContext(context, found.View, view.ViewData, view.TempData, writer), writer);
                        response.Write(writer.ToString());
                    }
                    catch (System.Exception ex)
                    {
                        Log.Error(ex, "MultipleViewResult: " + view.ViewName);
                    }
                    finally
                    {
                        found.ViewEngine.ReleaseView(context, found.View);
                    }
                }
            }
        }
    }
}
