/*
 * Contract for recording which filter action a processed message ended with.
 */
namespace InterceptorContext.Containers
{
    public interface IMessageProcessingResultLogger
    {
        void LogMessageProcessingResult(IMessage message, FilterAction resultFilterAction);
    }
}
