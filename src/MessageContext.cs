/*
 * Immutable pair of a content id and a message, passed to message processors. The constructor
 * rejects a null message but accepts any id, and the text form shows only the id.
 */
using System;

using Enterprise.Common;

namespace InterceptorContext
{
    public class MessageContext<TMessage> where TMessage : IMessage
    {
        public MessageContext(Guid contentId, TMessage message)
        {
            AdvancedGuard.CheckValuesNotNull(new { message });
            ContentId = contentId;
            Message = message;
        }

        public Guid ContentId { get; private set; }

        public TMessage Message { get; private set; }

        public override string ToString()
        {
            return string.Format("{{ContentId: {0}}}", ContentId);
        }
    }
}
