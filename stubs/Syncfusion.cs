// Stand-in for the server part of Syncfusion Essential JS 1 (Syncfusion.EJ), which the NuGet
// registry here does not serve: only the members this program calls, doing the work on any
// records through their property names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Syncfusion.JavaScript
{
    public class DataManager
    {
        public int Skip { get; set; }
        public int Take { get; set; }
        public List<WhereFilter> Where { get; set; }
        public List<Sort> Sorted { get; set; }
        public List<Aggregate> Aggregates { get; set; }
    }

    public class WhereFilter
    {
        public string Field { get; set; }
        public string Operator { get; set; }
        public string Value { get; set; }
        public bool IgnoreCase { get; set; }
    }

    public class Sort
    {
        public string Name { get; set; }
        public string Direction { get; set; }
    }

    public class Aggregate
    {
        public string Field { get; set; }
    }
}

namespace Syncfusion.JavaScript.DataSources
{
    public class DataOperations
    {
        public IEnumerable PerformWhereFilter(IEnumerable records, List<WhereFilter> filters, string condition)
        {
            return records.Cast<object>().Where(record => condition == "or"
                ? filters.Any(filter => Matches(record, filter))
                : filters.All(filter => Matches(record, filter))).ToList();
        }

        public IEnumerable PerformSorting(IEnumerable records, List<Sort> sorts)
        {
            IEnumerable<object> sorted = records.Cast<object>();
            // Stable sorts taken from the last to the first leave the first as the primary order.
            foreach (Sort sort in Enumerable.Reverse(sorts))
            {
                sorted = sort.Direction == "descending"
                    ? sorted.OrderByDescending(record => ValueOf(record, sort.Name))
                    : sorted.OrderBy(record => ValueOf(record, sort.Name));
            }
            return sorted.ToList();
        }

        public IEnumerable PerformSelect(IEnumerable records, List<string> fields)
        {
            return records.Cast<object>().Select(record => fields.ToDictionary(field => field, field => ValueOf(record, field))).ToList();
        }

        public IEnumerable PerformSkip(IEnumerable records, int count)
        {
            return records.Cast<object>().Skip(count).ToList();
        }

        public IEnumerable PerformTake(IEnumerable records, int count)
        {
            return records.Cast<object>().Take(count).ToList();
        }

        private static object ValueOf(object record, string field)
        {
            return record.GetType().GetProperty(field).GetValue(record);
        }

        private static bool Matches(object record, WhereFilter filter)
        {
            string value = Convert.ToString(ValueOf(record, filter.Field), CultureInfo.InvariantCulture) ?? "";
            string wanted = filter.Value ?? "";
            StringComparison comparison = filter.IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            int order = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double left)
                && double.TryParse(wanted, NumberStyles.Float, CultureInfo.InvariantCulture, out double right)
                ? left.CompareTo(right) : string.Compare(value, wanted, comparison);
            switch (filter.Operator)
            {
                case "equal": return order == 0;
                case "notequal": return order != 0;
                case "lessthan": return order < 0;
                case "lessthanorequal": return order <= 0;
                case "greaterthan": return order > 0;
                case "greaterthanorequal": return order >= 0;
                case "startswith": return value.StartsWith(wanted, comparison);
                case "endswith": return value.EndsWith(wanted, comparison);
                case "contains": return value.Contains(wanted, comparison);
                default: throw new NotSupportedException(filter.Operator);
            }
        }
    }
}

namespace Syncfusion.Linq
{
    public static class EnumerableExtensions
    {
        public static List<T> ToList<T>(this IEnumerable source)
        {
            return new List<T>(source.Cast<T>());
        }
    }
}
