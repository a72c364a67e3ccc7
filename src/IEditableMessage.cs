/*
 * Write side of IMessage: redeclares its read-only members with setters so message properties can
 * be filled in. Each new set-only declaration hides the inherited getter, so reading these members
 * needs an IMessage-typed reference.
 */
using System;
using Common.Emailing;
using InterceptorContext.MessageProperties;

namespace InterceptorContext
{
    public interface IEditableMessage : IMessage
    {
        new string MessageId { set; }

        new string From { set; }

        new string To { set; }

        new string Cc { set; }

        new string AllRecipientEmailAddresses { set; }

        new string SentRepresentingEmailAddress { set; }

        new string Path { set; }

        new long Size { set; }

        new string ServerName { set; }

        new InterceptorType InterceptorType { set; }

        new DateTime SubmitTime { set; }

        new DateTime DeliveryTime { set; }

        new MessageHeader[] OriginalHeaders { set; }

        new MessageHeader[] NewHeaders { set; }
    }
}
