/*
 * Returns client-side template files as partial views. Names that are empty, rooted, contain a
 * backslash or colon, or have a ".." segment are refused.
 */
using System.ComponentModel.Composition;
 using System.Web.Mvc;
 using SIGE.Business.Apps;
 using NLog;
 using System.Web;
using QuabeLor.Core.Utils;
using QuabeLor.Core.Types;
using M = MioResources.Strings;

namespace SIGEPortal.Controllers
{
    [Export(typeof(IController))]
    public class TemplatesController : Controller
    {
        public ActionResult GetTemplateByFileName(string name = "", string appid = "")
        {
            if (name == null || name == string.Empty)
            {
                // A null result is rendered by MVC as an empty response.
                return null;
            }
            if (!IsRelativeTemplateName(name))
            {
                return null;
            }
            // The ".tmpl" extension is appended here, so callers pass the bare name.
            return PartialView(name + ".tmpl");
        }

        private static bool IsRelativeTemplateName(string name)
        {
            // name[0] is only reached after the caller has ruled out empty names. Example:
            // "grid/row" passes, while "a/../b" fails on its ".." segment.
            if (name[0] == '~' || name[0] == '/' || name.IndexOf('\\') >= 0 || name.IndexOf(':') >= 0)
                return false;
            foreach (var segment in name.Split('/'))
            {
                if (segment == "..")
                    return false;
            }
            return true;
        }
    }
}
