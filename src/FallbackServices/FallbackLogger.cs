/*
 * Logger whose Write goes through the void overload of FallbackServiceBase.Invoke, so the fallback
 * manager picks between the wrapped logger and the emergency logger.
 */
using Enterprise.Common.Logging;
using Enterprise.Common.Services;

namespace InterceptorContext.FallbackServices
{
    public class FallbackLogger : FallbackServiceBase<ILogger>, ILogger
    {
        public FallbackLogger(FallbackServiceArguments<ILogger> arguments)
            : base(arguments)
        {
        }

        public void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            Invoke(logger => logger.Write(message, eventType, category, eventId));
        }
    }
}
