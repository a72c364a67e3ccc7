/*
 * Generic processor contract that takes a message context and returns a process result.
 */
namespace InterceptorContext
{
    public interface IMessageProcessor<TMessage>
        where TMessage : IMessage
    {
        ProcessResult Process(MessageContext<TMessage> context);
    }
}
