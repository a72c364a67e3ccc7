// Stand-in for the maker's framework library: argument checks over an anonymous object.
using System;
using System.Reflection;

namespace Enterprise.Common
{
    public static class AdvancedGuard
    {
        /// <summary>
        /// Takes an anonymous object such as new { message } and throws ArgumentNullException
        /// naming the first property whose value is null.
        /// </summary>
        public static void CheckValuesNotNull(object values)
        {
            foreach (PropertyInfo property in values.GetType().GetProperties())
            {
                if (property.GetValue(values) == null)
                {
                    throw new ArgumentNullException(property.Name);
                }
            }
        }
    }
}
