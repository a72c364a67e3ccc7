/*
 * Holds a serializable copy of an antispam transport message's properties, taken from an
 * IAntispamTransportMessage or left empty for serialization. AcceptedDomains records an assignment
 * in AcceptedDomainsChanged; AntispamTransportMessageChangedPropertySet copies that flag and
 * applies the domains only when it is set.
 */
using System;

namespace InterceptorContext.MessageProperties
{
    /// <summary>
    ///     Свойства транспортного сообщения анти-спама для указания контролируемых свойств сообщения при его отправке на
    ///     сервер.
    /// </summary>
    [Serializable]
    public sealed class AntispamTransportMessageProperties : MessagePropertiesBase, IAntispamTransportMessage
    {
        /// <summary>
        /// Starts empty, so a default-constructed instance never returns null here.
        /// </summary>
        private string _acceptedDomains = string.Empty;

        /// <summary>
        ///     Конструктор.
        /// </summary>
        /// <remarks>
        ///     Используется для сериализации сущности.
        /// </remarks>
        public AntispamTransportMessageProperties()
        {
            // Filling strings and arrays with empty values keeps a deserialization-ready instance
            // free of nulls.
            MimeHeaderFrom = string.Empty;
            SessionHelloDomain = string.Empty;
            SessionClientAddress = string.Empty;
            ObjectStoredMailBodyIds = new Guid[0];
            Attachments = new Enterprise.Common.Mailing.AntispamMessageAttachment[0];
        }

        /// <summary>
        ///     Конструктор.
        /// </summary>
        /// <param name="message">Транспортное сообщение анти-спама.</param>
        public AntispamTransportMessageProperties(IAntispamTransportMessage message)
            : base(message)
        {
            MimeHeaderFrom = message.MimeHeaderFrom;
            SessionHelloDomain = message.SessionHelloDomain;
            SessionClientAddress = message.SessionClientAddress;
            IsTrustedConnector = message.IsTrustedConnector;
            ObjectStoredMailBodyIds = message.ObjectStoredMailBodyIds;
            Attachments = message.Attachments;
            IsMessageFromQuarantine = message.IsMessageFromQuarantine;
            // Writes the field directly instead of the setter, so a freshly copied instance has
            // AcceptedDomainsChanged false; only a later assignment marks a change.
            _acceptedDomains = message.AcceptedDomains;
        }

        public string MimeHeaderFrom { get; set; }

        public string SessionHelloDomain { get; set; }

        public string SessionClientAddress { get; set; }

        public bool IsTrustedConnector { get; set; }

        public Guid[] ObjectStoredMailBodyIds { get; set; }

        public Enterprise.Common.Mailing.AntispamMessageAttachment[] Attachments { get; set; }

        public bool IsMessageFromQuarantine { get; set; }

        public bool AcceptedDomainsChanged { get; set; }

        public string AcceptedDomains
        {
            get { return _acceptedDomains; }
            set
            {
                _acceptedDomains = value;
                // Any assignment sets the flag, even to the same value, and nothing here clears
                // it.
                AcceptedDomainsChanged = true;
            }
        }
    }
}
