using System;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

namespace QuabeLor.Core.DataObjects
{
    public static class DataSourceExtensions
    {
        /// <summary>Runs the query and filters, sorts and pages its rows for a Kendo grid or list.</summary>
        public static DataSourceResult ToDataSourceResult<T, TResult>(this BaseQuery<T> query, DataSourceRequest request, Func<T, TResult> selector) where T : class, new()
        {
            return query.ToList().ToDataSourceResult(request, selector);
        }    }
}
