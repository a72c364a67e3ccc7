/*
 * Common read view of a message across interceptor types: identity, addresses, size, server, times
 * and headers. Only Subject, NewHeaders and UpdateContent are settable, so processors can change
 * those directly.
 */
using System;
using Common.Emailing;
using InterceptorContext.MessageProperties;

namespace InterceptorContext
{
    public interface IMessage
    {
        string MessageId { get; }

        string Subject { get; set; }

        string From { get; }

        string SentRepresentingEmailAddress { get; }

        string To { get; }

        string Cc { get; }

        string AllRecipientEmailAddresses { get; }

        string Path { get; }

        long Size { get; }

        string ServerName { get; }

        InterceptorType InterceptorType { get; }

        DateTime SubmitTime { get; }

        DateTime DeliveryTime { get; }

        MessageHeader[] OriginalHeaders { get; }

        MessageHeader[] NewHeaders { get; set; }

        bool UpdateContent { get; set; }
    }
}
