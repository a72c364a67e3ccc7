/*
 * Names the single interceptor event, a request to process a message.
 */
namespace InterceptorContext
{
    public enum InterceptorEvents
    {
        MessageProcessingRequested
    };
}
