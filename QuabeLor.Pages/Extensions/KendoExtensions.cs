using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using QuabeLor.Core.DataObjects;

namespace QuabeLor.Pages.Extensions
{
    /// <summary>A query's rows for a Kendo grid or list: filtered, sorted and paged as the grid's request asks.</summary>
    public static class KendoExtensions
    {
        /// <summary>
        /// With <paramref name="paginaNaBaseDeDados"/>, a request that neither filters nor sorts reads only its page from the
        /// database (and the count); otherwise every row is read and filtered, sorted and paged here.
        /// </summary>
        public static DataSourceResult ToDataSourceResult<T>(this BaseQuery<T> query, DataSourceRequest request, bool paginaNaBaseDeDados = true) where T : class, new()
        {
            var semFiltros = (request.Filters == null || !request.Filters.Any()) && (request.Sorts == null || !request.Sorts.Any());
            if (!paginaNaBaseDeDados || !semFiltros || request.PageSize <= 0) return query.ToList().ToDataSourceResult(request);
            var total = query.Count();
            return new DataSourceResult { Data = query.Page(request.PageSize, request.Page), Total = total };
        }

        /// <summary>The query's rows as <typeparamref name="TDst"/> (its columns by name), for a Kendo grid or list.</summary>
        public static DataSourceResult ToDataSourceResult<TSrc, TDst>(this BaseQuery<TSrc> query, DataSourceRequest request, bool paginaNaBaseDeDados) where TSrc : class, new() where TDst : class, new()
        {
            return query.Convert<TDst>().ToDataSourceResult(request, paginaNaBaseDeDados);
        }
    }
}
