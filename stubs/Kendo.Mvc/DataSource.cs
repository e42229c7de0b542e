// Stand-in for the data side of Kendo.Mvc (Kendo UI for ASP.NET MVC is not served here). Own code with
// only the members this project calls: [DataSourceRequest] binds the grid's "page", "pageSize", "sort"
// ("Field-asc~Other-desc") and "filter" ("Field~op~value~and~(...)") request values, and
// ToDataSourceResult filters, counts, sorts and pages a sequence for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using Kendo.Mvc.UI;

namespace Kendo.Mvc
{
    public class SortDescriptor
    {
        public string Member { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    public interface IFilterDescriptor
    {
        bool Matches(object item);
    }

    /// <summary>One comparison: Member Operator Value (eq, neq, lt, lte, gt, gte, startswith, endswith,
    /// contains, doesnotcontain, isnull, isnotnull, isempty, isnotempty).</summary>
    public class FilterDescriptor : IFilterDescriptor
    {
        public string Member { get; set; }
        public string Operator { get; set; }
        public object Value { get; set; }

        public bool Matches(object item)
        {
            var prop = item.GetType().GetProperty(Member, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (prop == null) throw new ArgumentException("No property " + Member + " on " + item.GetType().Name);
            var actual = prop.GetValue(item, null);
            switch (Operator)
            {
                case "isnull": return actual == null;
                case "isnotnull": return actual != null;
                case "isempty": return actual as string == "";
                case "isnotempty": return actual as string != "";
            }
            if (actual == null) return Operator == "neq";
            var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            if (type == typeof(string))
            {
                string a = ((string)actual).ToLowerInvariant(), v = Convert.ToString(Value, CultureInfo.InvariantCulture).ToLowerInvariant();
                switch (Operator)
                {
                    case "startswith": return a.StartsWith(v, StringComparison.Ordinal);
                    case "endswith": return a.EndsWith(v, StringComparison.Ordinal);
                    case "contains": return a.Contains(v);
                    case "doesnotcontain": return !a.Contains(v);
                }
                return Compare(string.CompareOrdinal(a, v));
            }
            object expected = type.IsEnum ? Enum.Parse(type, Convert.ToString(Value, CultureInfo.InvariantCulture), true)
                : type == typeof(DateTime) && Value is string ? DateTime.Parse((string)Value, CultureInfo.InvariantCulture)
                : Convert.ChangeType(Value, type, CultureInfo.InvariantCulture);
            return Compare(((IComparable)actual).CompareTo(expected));
        }

        private bool Compare(int c)
        {
            switch (Operator)
            {
                case "eq": return c == 0;
                case "neq": return c != 0;
                case "lt": return c < 0;
                case "lte": return c <= 0;
                case "gt": return c > 0;
                case "gte": return c >= 0;
            }
            throw new NotSupportedException("filter operator " + Operator);
        }
    }

    public enum FilterCompositionLogicalOperator { And, Or }

    public class CompositeFilterDescriptor : IFilterDescriptor
    {
        public CompositeFilterDescriptor() { FilterDescriptors = new List<IFilterDescriptor>(); }
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
        public IList<IFilterDescriptor> FilterDescriptors { get; private set; }

        public bool Matches(object item)
        {
            return LogicalOperator == FilterCompositionLogicalOperator.And
                ? FilterDescriptors.All(f => f.Matches(item))
                : FilterDescriptors.Any(f => f.Matches(item));
        }
    }

    /// <summary>Reads the filter text of a request: Field~op~value joined by ~and~ / ~or~, groups in ( ).
    /// Values: 'text' (quotes doubled inside), datetime'yyyy-MM-ddTHH:mm:ss', numbers, true/false, null.</summary>
    internal class FilterParser
    {
        private readonly string _s;
        private int _i;

        private FilterParser(string s) { _s = s; }

        public static IFilterDescriptor Parse(string text)
        {
            var p = new FilterParser(text);
            var result = p.Or();
            if (p._i != p._s.Length) throw new FormatException("Invalid filter near position " + p._i + ": " + text);
            return result;
        }

        private IFilterDescriptor Or() { return Chain("or", And, FilterCompositionLogicalOperator.Or); }
        private IFilterDescriptor And() { return Chain("and", Primary, FilterCompositionLogicalOperator.And); }

        private IFilterDescriptor Chain(string word, Func<IFilterDescriptor> next, FilterCompositionLogicalOperator op)
        {
            var first = next();
            var composite = new CompositeFilterDescriptor { LogicalOperator = op };
            composite.FilterDescriptors.Add(first);
            while (_s.IndexOf("~" + word + "~", _i, StringComparison.Ordinal) == _i)
            {
                _i += word.Length + 2;
                composite.FilterDescriptors.Add(next());
            }
            return composite.FilterDescriptors.Count == 1 ? first : composite;
        }

        private IFilterDescriptor Primary()
        {
            if (_i < _s.Length && _s[_i] == '(')
            {
                _i++;
                var inner = Or();
                Expect(')');
                return inner;
            }
            var member = Word();
            Expect('~');
            var op = Word();
            Expect('~');
            return new FilterDescriptor { Member = member, Operator = op, Value = Value() };
        }

        private string Word()
        {
            int start = _i;
            while (_i < _s.Length && (char.IsLetterOrDigit(_s[_i]) || _s[_i] == '_' || _s[_i] == '.')) _i++;
            if (start == _i) throw new FormatException("Invalid filter near position " + start + ": " + _s);
            return _s.Substring(start, _i - start);
        }

        private object Value()
        {
            if (_s.IndexOf("datetime'", _i, StringComparison.Ordinal) == _i)
            {
                _i += 8;
                return DateTime.Parse((string)Quoted(), CultureInfo.InvariantCulture);
            }
            if (_i < _s.Length && _s[_i] == '\'') return Quoted();
            int start = _i;
            while (_i < _s.Length && _s[_i] != '~' && _s[_i] != ')') _i++;
            var raw = _s.Substring(start, _i - start);
            if (raw == "null") return null;
            bool b;
            if (bool.TryParse(raw, out b)) return b;
            return decimal.Parse(raw, CultureInfo.InvariantCulture);
        }

        private object Quoted()
        {
            Expect('\'');
            var sb = new System.Text.StringBuilder();
            while (true)
            {
                if (_i >= _s.Length) throw new FormatException("Unterminated text in filter: " + _s);
                if (_s[_i] == '\'')
                {
                    if (_i + 1 < _s.Length && _s[_i + 1] == '\'') { sb.Append('\''); _i += 2; continue; }
                    _i++;
                    return sb.ToString();
                }
                sb.Append(_s[_i++]);
            }
        }

        private void Expect(char c)
        {
            if (_i >= _s.Length || _s[_i] != c) throw new FormatException("Expected '" + c + "' at position " + _i + ": " + _s);
            _i++;
        }
    }
}

namespace Kendo.Mvc.UI
{
    public class DataSourceRequest
    {
        public DataSourceRequest()
        {
            Page = 1;
            Sorts = new List<SortDescriptor>();
            Filters = new List<IFilterDescriptor>();
        }

        public int Page { get; set; }
        public int PageSize { get; set; }
        public IList<SortDescriptor> Sorts { get; set; }
        public IList<IFilterDescriptor> Filters { get; set; }
    }

    public class DataSourceRequestAttribute : CustomModelBinderAttribute
    {
        public override IModelBinder GetBinder() { return new DataSourceRequestModelBinder(); }
    }

    public class DataSourceRequestModelBinder : IModelBinder
    {
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var request = new DataSourceRequest();
            int n;
            var page = Value(bindingContext, "page");
            if (int.TryParse(page, out n) && n > 0) request.Page = n;
            if (int.TryParse(Value(bindingContext, "pageSize"), out n) && n > 0) request.PageSize = n;
            var sort = Value(bindingContext, "sort");
            if (!string.IsNullOrEmpty(sort))
                foreach (var part in sort.Split('~'))
                {
                    var dash = part.LastIndexOf('-');
                    request.Sorts.Add(new SortDescriptor
                    {
                        Member = dash < 0 ? part : part.Substring(0, dash),
                        SortDirection = dash >= 0 && part.Substring(dash + 1) == "desc" ? ListSortDirection.Descending : ListSortDirection.Ascending
                    });
                }
            var filter = Value(bindingContext, "filter");
            if (!string.IsNullOrEmpty(filter)) request.Filters.Add(FilterParser.Parse(filter));
            // Only page, pageSize, sort and filter are read here. Kendo's own binder also parses
            // the request's group and aggregate values, which this stub ignores.
            return request;
        }

        private static string Value(ModelBindingContext context, string key)
        {
            var result = context.ValueProvider.GetValue(key);
            return result == null ? null : result.AttemptedValue;
        }
    }

    /// <summary>
    /// Kendo's DataSourceResult also carries AggregateResults; this one has only Data, Total and
    /// Errors, so grids never receive aggregates or grouped data.
    /// </summary>
    public class DataSourceResult
    {
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
        public object Errors { get; set; }
    }
}

namespace Kendo.Mvc.Extensions
{
    public static class QueryableExtensions
    {
        public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request)
        {
            return enumerable.Cast<object>().ToDataSourceResult(request, x => x);
        }

        /// <summary>The rows, with the model state's errors (by field) when it is not valid.</summary>
        public static DataSourceResult ToDataSourceResult(this IEnumerable enumerable, DataSourceRequest request, ModelStateDictionary modelState)
        {
            var result = enumerable.ToDataSourceResult(request);
            if (!modelState.IsValid)
                result.Errors = modelState.Where(m => m.Value.Errors.Count > 0)
                    .ToDictionary(m => m.Key, m => new { errors = m.Value.Errors.Select(e => e.ErrorMessage).ToArray() });
            return result;
        }

        /// <summary>Filters, counts, sorts and pages the items, then maps the page with <paramref name="selector"/>.</summary>
        public static DataSourceResult ToDataSourceResult<TModel, TResult>(this IEnumerable<TModel> enumerable, DataSourceRequest request, Func<TModel, TResult> selector)
        {
            IEnumerable<TModel> items = enumerable;
            foreach (var filter in request.Filters)
            {
                var f = filter;
                items = items.Where(x => f.Matches(x));
            }
            var list = items.ToList();
            IOrderedEnumerable<TModel> ordered = null;
            foreach (var sort in request.Sorts)
            {
                Func<TModel, object> key = x => x.GetType().GetProperty(sort.Member, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(x, null);
                bool desc = sort.SortDirection == ListSortDirection.Descending;
                ordered = ordered == null
                    ? (desc ? list.OrderByDescending(key) : list.OrderBy(key))
                    : (desc ? ordered.ThenByDescending(key) : ordered.ThenBy(key));
            }
            IEnumerable<TModel> page = ordered ?? (IEnumerable<TModel>)list;
            if (request.PageSize > 0) page = page.Skip((request.Page - 1) * request.PageSize).Take(request.PageSize);
            return new DataSourceResult { Data = page.Select(selector).ToList(), Total = list.Count };
        }
    }
}
