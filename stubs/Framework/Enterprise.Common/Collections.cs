// Stand-in for the maker's framework library: sequence helpers.
using System.Collections.Generic;

namespace Enterprise.Common.Collections
{
    public static class EnumerableExtensions
    {
        public static string JoinToString<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items);
        }

        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }
    }
}
