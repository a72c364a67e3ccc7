/*
 * Renders an object as its runtime type name, a colon, and "{Name:Value}" entries for its public
 * properties and then its public fields, read by reflection and joined with "; ". For example, a
 * Subject of "Hi" and a Size of 42 appear as "{Subject:Hi}; {Size:42}" among the other entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Enterprise.Common;
using Enterprise.Common.Collections;

namespace InterceptorContext.MessageProperties
{
    internal static class MessagePropertiesHelper
    {
        public static string ConvertToString(object propertiesObject)
        {
            AdvancedGuard.CheckValuesNotNull(new { propertiesObject });

            Type propertiesType = propertiesObject.GetType();

            // Properties are listed before fields. Within each group the order is whatever
            // reflection returns, which need not match declaration order. A getter that throws
            // makes the whole conversion throw.
            return ConvertToString(propertiesType.Name,
                                   propertiesType
                                       .GetProperties()
                                       .Select(
                                           property =>
                                           new
                                               {
                                                   property.Name,
                                                   Value = property.GetValue(propertiesObject, null)
                                               })
                                       .Concat
                                       (
                                           propertiesType
                                               .GetFields()
                                               .Select(
                                                   field =>
                                                   new
                                                       {
                                                           field.Name,
                                                           Value = field.GetValue(propertiesObject)
                                                       }))
                                       .Select(
                                           member =>
                                           new KeyValuePair<string, object>(member.Name, member.Value)));
        }

        /// <summary>
        /// Prefixes the joined entries with the type name and a colon.
        /// </summary>
        private static string ConvertToString(string propertiesName, IEnumerable<KeyValuePair<string, object>> members)
        {
            return propertiesName + ":" + members.Select(ConvertPairToString).JoinToString("; ");
        }

        /// <summary>
        /// Null prints as "null". Strings are IEnumerable of char, so they are kept out of the
        /// collection branch and printed whole. Other collections print their elements comma-joined
        /// in braces; for example, a string[] of a and b gives {DeletedAttachments:{a,b}}.
        /// </summary>
        private static string ConvertPairToString(KeyValuePair<string, object> pair)
        {
            string stringedPairValue;

            if (pair.Value == null)
            {
                stringedPairValue = "null";
            }
            else if (pair.Value is IEnumerable && !(pair.Value is string))
            {
                stringedPairValue = "{" + ((IEnumerable)pair.Value).Cast<object>().JoinToString(",") + "}";
            }
            else
            {
                stringedPairValue = pair.Value.ToString();
            }

            return "{" + pair.Key + ":" + stringedPairValue + "}";
        }
    }
}
