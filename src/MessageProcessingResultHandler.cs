/*
 * Applies a processing result in two steps. First it updates the stored content if the changed set
 * asks for it. Then it acts on the filter action: block, delete, or apply the changed properties
 * through the supplied callback.
 */
using System;

using Enterprise.Common;

namespace InterceptorContext
{
    public sealed class MessageProcessingResultHandler : IMessageProcessingResultHandler
    {
        public void Handle<TMessage, TChangedPropertySet>(
            MessageProcessingResult<TChangedPropertySet> messageProcessingResult,
            TMessage originalMessage,
            Action applyChangedMessagePropertiesToOriginalMessage,
            IMessageSource messageSource,
            IStoredMessageContent content)
            where TMessage : IMessage
            where TChangedPropertySet : MessageProperties.IChangedPropertySet
        {
            // This runs before the action, so the content is updated even when the message is then
            // blocked or deleted.
            if (messageProcessingResult.ChangedProperties.UpdateContent)
            {
                content.Update();
            }

            switch (messageProcessingResult.Result.Action)
            {
                case FilterAction.Block:
                    messageSource.Block();
                    break;

                case FilterAction.Delete:
                    messageSource.Delete();
                    break;

                case FilterAction.Pass:
                    // Changed properties reach the original message only on Pass.
                    applyChangedMessagePropertiesToOriginalMessage();
                    break;

                default:
                    throw new InvalidEnumValueException(messageProcessingResult.Result.Action);
            }
        }
    }
}
