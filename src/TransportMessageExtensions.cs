/*
 * Converts the string SCL and accepted-domain fields of transport messages to typed values and
 * back. It also reports whether an antispam message was authenticated as internal.
 */
using System;
using System.Globalization;
using System.Linq;

using Common.Emailing;

using Enterprise.Common.ExtensionAlgorithms;

namespace InterceptorContext
{
    public static class TransportMessageExtensions
    {
        private const string DomainDelimiter = ";";

        /// <summary>
        /// Reads the SCL as -1 or a single digit from 0 to 9; anything else, including null, '10'
        /// or '-2', reads as 0.
        /// </summary>
        public static int GetScl(this ITransportMessage message)
        {
            string scl = message.Scl;
            if (scl == null)
            {
                return 0;
            }

            if (scl == "-1")
            {
                return -1;
            }

            if (scl.Length != 1)
            {
                return 0;
            }

            // Uses character arithmetic: '7' minus '0' gives 7, and a non-digit such as 'a' falls
            // outside 0..9.
            int result = scl[0] - '0';
            if (result < 0 || result > 9)
            {
                return 0;
            }

            return result;
        }

        public static void SetScl(this ITransportMessage message, int scl)
        {
            // Any int is written as given; a value such as 12 is stored but later reads back as 0.
            message.Scl = scl.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits on ';' and drops empty entries, so a null field gives an empty array.
        /// </summary>
        public static string[] GetAcceptedDomains(this IAntispamTransportMessage message)
        {
            return (message.AcceptedDomains ?? string.Empty).Split(
                new[] { DomainDelimiter },
                StringSplitOptions.RemoveEmptyEntries);
        }

        public static bool IsInternalOrigin(this IAntispamTransportMessage message)
        {
            // Only the first AuthAs header counts; the message is internal when that header's
            // value is 'Internal', ignoring case.
            MessageHeader authAsHeader = message.OriginalHeaders
                .FirstOrDefault(header => CommonAlgorithms.EqualsIgnoreCase(header.Name, "X-MS-Exchange-Organization-AuthAs"));

            return authAsHeader != null && CommonAlgorithms.EqualsIgnoreCase(authAsHeader.Value, "Internal");
        }

        public static void SetAcceptedDomains(this IAntispamTransportMessage message, string[] acceptedDomains)
        {
            message.AcceptedDomains = string.Join(DomainDelimiter, acceptedDomains);
        }
    }
}
