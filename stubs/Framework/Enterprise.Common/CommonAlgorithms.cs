// Stand-in for the maker's framework library: string comparison helpers.
using System;

namespace Enterprise.Common.ExtensionAlgorithms
{
    public static class CommonAlgorithms
    {
        public static bool EqualsIgnoreCase(this string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
