// Stand-in for the maker's framework library: the error for an enum value that a switch does not handle.
using System;

namespace Enterprise.Common
{
    public class InvalidEnumValueException : Exception
    {
        public InvalidEnumValueException(Enum value)
            : base(string.Format("Invalid value {0} of enum {1}.", value, value.GetType().FullName))
        {
        }
    }
}
