// Stand-in for the maker's framework library: range and condition checks.
using System;

namespace Enterprise.Common
{
    public static class Guard
    {
        public static void ArgumentInRange(long value, string message, long min, long max)
        {
            if (value < min || value > max)
            {
                throw new ArgumentOutOfRangeException("value", value, message);
            }
        }

        public static void CheckTrue(bool condition, string name)
        {
            if (!condition)
            {
                throw new ArgumentException("The condition is not met.", name);
            }
        }
    }
}
