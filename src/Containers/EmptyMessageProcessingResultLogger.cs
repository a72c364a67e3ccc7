/*
 * Result logger that ignores every call, so no message outcome is recorded.
 */
namespace InterceptorContext.Containers
{
    public class EmptyMessageProcessingResultLogger : IMessageProcessingResultLogger
    {
        public void LogMessageProcessingResult(IMessage message, FilterAction resultFilterAction)
        {
        }
    }
}
