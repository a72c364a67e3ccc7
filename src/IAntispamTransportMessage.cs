/*
 * SMTP transport message with the extra data the antispam side reads: connector trust, accepted
 * domains, stored body ids, attachments and quarantine origin.
 */
using System;
using Enterprise.Common.Mailing;

namespace InterceptorContext
{
    public interface IAntispamTransportMessage : ISmtpTransportMessage
    {
        bool IsTrustedConnector { get; }

        string AcceptedDomains { get; set; }

        Guid[] ObjectStoredMailBodyIds { get; }

        AntispamMessageAttachment[] Attachments { get; }

        bool IsMessageFromQuarantine { get; }
    }
}
