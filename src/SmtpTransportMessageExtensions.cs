/*
 * Returns the session client address only if it parses as IPv4; otherwise, including for null,
 * empty or IPv6 text, it returns 0.0.0.0. Example: '::1' gives 0.0.0.0.
 */
using System.Net;
using System.Net.Sockets;

using Enterprise.Common;

namespace InterceptorContext
{
    public static class SmtpTransportMessageExtensions
    {
        private const string SafeIPAddress = "0.0.0.0";

        public static string GetSafeSessionClientAddress(this ISmtpTransportMessage message)
        {
            AdvancedGuard.CheckValuesNotNull(new { message });

            IPAddress clientAddress;
            if (IPAddress.TryParse(message.SessionClientAddress, out clientAddress) == false ||
                clientAddress.AddressFamily != AddressFamily.InterNetwork)
            {
                return SafeIPAddress;
            }

            // Returns the original text, not the parsed form of the address.
            return message.SessionClientAddress;
        }
    }
}
