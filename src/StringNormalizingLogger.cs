/*
 * Logger wrapper that removes characters invalid in XML from each message. It then passes the
 * message, severity, category and event id to the wrapped logger.
 */
using Enterprise.Common.Logging;
using Enterprise.Common.XmlSerialization;

namespace InterceptorContext
{
    public sealed class StringNormalizingLogger : ILogger
    {
        private readonly ILogger _wrapped;

        public StringNormalizingLogger(ILogger wrapped)
        {
            _wrapped = wrapped;
        }

        public void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            _wrapped.Write(
                message.RemoveInvalidXmlCharacters(),
                eventType,
                category,
                eventId);
        }
    }
}
