/*
 * Acts on a processing result, given the original message, a callback that applies the changed
 * properties to it, its source with Block and Delete, and its stored content.
 */
using InterceptorContext.MessageProperties;

namespace InterceptorContext
{
    public interface IMessageProcessingResultHandler
    {
        void Handle<TMessage, TChangedPropertySet>(
            MessageProcessingResult<TChangedPropertySet> messageProcessingResult,
            TMessage originalMessage,
            System.Action applyChangedMessagePropertiesToOriginalMessage,
            IMessageSource messageSource,
            IStoredMessageContent content)
            where TChangedPropertySet : IChangedPropertySet
            where TMessage : IMessage;
    }
}
