using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using QuabeLor.Core.DataObjects;

namespace QuabeLor.Pages.Extensions
{
    public static class ControllerExtensions
    {
        /// <summary>Whether the controller's request came from a script (X-Requested-With).</summary>
        public static bool IsAjaxRequest(this Controller controller)
        {
            return controller.Request.IsAjaxRequest();
        }

        /// <summary>Runs the query (of any data object: TDO names the rows' one), its rows read as TVM (the projected columns by
        /// name), and filters, sorts and pages them for a Kendo grid or list (its Data a list of TVM); not paged: every row that passes the filter, sorted.</summary>
        public static DataSourceResult ToDataSourceResult<TDO, TVM>(this BaseQuery query, DataSourceRequest request, bool paged = true) where TVM : new()
        {
            IEnumerable<TVM> rows = query.ToList<TVM>();
            if (!paged)
                request.PageSize = 0;
            return rows.ToDataSourceResult(request, row => row);
        }
    }
}
