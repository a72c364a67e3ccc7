/*
 * Stored message content extended with part ids and antispam attachment descriptions.
 */
using System;
using Enterprise.Common.Mailing;

namespace InterceptorContext
{
    public interface IAntispamStoredMessageContent : IStoredMessageContent
    {
        Guid[] PartIds { get; }

        AntispamMessageAttachment[] Attachments { get; }
    }
}
