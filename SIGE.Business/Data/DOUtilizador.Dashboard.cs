using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;

namespace SIGE.Business.Data
{
    public partial class DOUtilizador
    {
        /// <summary>The rows of T (its Nome) with the number of users that name each one in their column refColumn, of the users
        /// that match where when given.</summary>
        internal static List<NameQuantity> CountPor<T>(string refColumn, string where = null) where T : DataObject, new()
        {
            var table = typeof(T).GetCustomAttribute<TableAttribute>().Name;
            var key = table + "." + (typeof(T).GetProperties().FirstOrDefault(p => p.GetCustomAttribute<KeyAttribute>() != null)?.Name ?? "ID");
            var query = App.DB2.Query<DOUtilizador>().InnerJoin<T>(key + " = tblUtilizador." + refColumn)
                .Columns(table + ".Nome as Name", "count(*) as Quantity").GroupBy(key, table + ".Nome").OrderBy(table + ".Nome");
            if (where != null) query.Where(where);
            return query.ToList<NameQuantity>();
        }
    }
}
