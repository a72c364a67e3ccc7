/*
 * IMessage helpers for reading recipients and adding headers. Added headers live in the NewHeaders
 * array, which each helper replaces with a new array rather than editing in place.
 */
using System.Linq;

using Common.Emailing;

using Enterprise.Common;
using Enterprise.Common.Collections;
using Enterprise.Common.ExtensionAlgorithms;

namespace InterceptorContext
{
    public static class MessageExtensions
    {
        public static string[] GetAllRecipientEmailAddresses(this IMessage message)
        {
            AdvancedGuard.CheckValuesNotNull(new { message });
            // A null address string is treated as empty before it is split.
            return EmailHelper.SplitRecipients(message.AllRecipientEmailAddresses ?? string.Empty);
        }

        public static void AddHeaders(this IMessage message, params MessageHeader[] headers)
        {
            AdvancedGuard.CheckValuesNotNull(new { headers });
            // Appends the headers in order after the existing new headers, with no duplicate
            // check.
            message.NewHeaders = message.NewHeaders.Concat(headers).ToArray();
        }

        public static void AddFirstHeaderIfNotExists(this IMessage message, MessageHeader header)
        {
            // Skips the header when a header with the same name and value, ignoring case, is
            // already among the new or original headers. Example: an existing 'x-a: ON' blocks
            // 'X-A: on', but 'X-A: off' is still added.
            if (CheckHeaderAlreadyInHeaders(message.NewHeaders, header.Name, header.Value) ||
                CheckHeaderAlreadyInHeaders(message.OriginalHeaders, header.Name, header.Value))
            {
                return;
            }

            // Puts the header first, ahead of the existing new headers.
            message.NewHeaders = header.Yield().Concat(message.NewHeaders).ToArray();
        }

        private static bool CheckHeaderAlreadyInHeaders(
            System.Collections.Generic.IEnumerable<MessageHeader> headers,
            string headerName,
            string headerValue)
        {
            // A null collection counts as having no match.
            return headers != null &&
                   headers.Any(
                       header =>
                       header.Name.EqualsIgnoreCase(headerName) && header.Value.EqualsIgnoreCase(headerValue));
        }
    }
}
