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

        /// <summary>Runs the query, its rows read as TVM (the projected columns by name), and filters, sorts and pages them for a
        /// Kendo grid or list (TDO names the rows' data object); not paged: every row that passes the filter, sorted.</summary>
        public static DataSourceResult ToDataSourceResult<TDO, TVM>(this BaseQuery query, DataSourceRequest request, bool paged = true) where TVM : new()
        {
            IEnumerable<TVM> rows = query.ToList<TVM>();
            if (!paged)
                request.PageSize = 0;
            return rows.ToDataSourceResult(request);
        }

        /// <summary>Runs the query and filters, sorts and pages its rows (not paged: every row that passes the filter, sorted).</summary>
        public static DataSourceResult ToDataSourceResult<T>(this BaseQuery<T> query, DataSourceRequest request, bool paged = true) where T : class, new()
        {
            return query.ToDataSourceResult<T, T>(request, paged);
        }
    }
}
