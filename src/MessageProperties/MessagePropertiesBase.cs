/*
 * Serializable base for message property snapshots, implementing IEditableMessage with public
 * get/set properties for the common IMessage members. UpdateContent, Subject, NewHeaders and Scl
 * use backing fields whose setters raise a Changed flag; the rest are plain auto-properties with
 * no tracking. Every constructor fills the tracked members through their fields, so a new instance
 * starts with all flags false.
 */
using System;
using Common.Emailing;

namespace InterceptorContext.MessageProperties
{
    [Serializable]
    public abstract class MessagePropertiesBase : IEditableMessage
    {
        private bool _updateContent;
        private string _subject = string.Empty;
        private MessageHeader[] _newHeaders = new MessageHeader[0];
        private string _scl = string.Empty;

        /// <summary>
        /// Blank instance: the strings are empty and OriginalHeaders is an empty array rather than
        /// null. Size, SubmitTime and DeliveryTime keep their defaults.
        /// </summary>
        public MessagePropertiesBase()
        {
            MessageId = string.Empty;
            From = string.Empty;
            SentRepresentingEmailAddress = string.Empty;
            To = string.Empty;
            Cc = string.Empty;
            AllRecipientEmailAddresses = string.Empty;
            ServerName = string.Empty;
            OriginalHeaders = new MessageHeader[0];
            Path = string.Empty;
        }

        /// <summary>
        /// Copies the common members, then Scl, which among these interfaces only ITransportMessage
        /// exposes.
        /// </summary>
        protected MessagePropertiesBase(ITransportMessage message) : this((IMessage)message)
        {
            _scl = message.Scl;
        }


        /// <summary>
        /// Vsapi messages carry no Scl, so _scl keeps its empty initializer.
        /// </summary>
        protected MessagePropertiesBase(IVsapiMessage message)
            : this((IMessage)message)
        {
        }

        /// <summary>
        /// Private, so it is reached only through the two typed constructors. Values from message
        /// replace the field initializers, so a null NewHeaders or Subject on the source is stored
        /// as null.
        /// </summary>
        private MessagePropertiesBase(IMessage message)
        {
            MessageId = message.MessageId;
            From = message.From;
            SentRepresentingEmailAddress = message.SentRepresentingEmailAddress;
            To = message.To;
            Cc = message.Cc;
            AllRecipientEmailAddresses = message.AllRecipientEmailAddresses;
            Size = message.Size;
            ServerName = message.ServerName;
            SubmitTime = message.SubmitTime;
            DeliveryTime = message.DeliveryTime;
            InterceptorType = message.InterceptorType;
            OriginalHeaders = message.OriginalHeaders;
            Path = message.Path;
            _updateContent = message.UpdateContent;
            _subject = message.Subject;
            _newHeaders = message.NewHeaders;
        }

        /// <summary>
        /// The output lists the runtime type's public properties and fields, Changed flags
        /// included.
        /// </summary>
        public override string ToString()
        {
            return MessagePropertiesHelper.ConvertToString(this);
        }

        public string MessageId { get; set; }

        public string From { get; set; }

        public string SentRepresentingEmailAddress { get; set; }

        public string To { get; set; }

        public string Cc { get; set; }

        public string AllRecipientEmailAddresses { get; set; }

        public long Size { get; set; }

        public string ServerName { get; set; }

        public DateTime SubmitTime { get; set; }

        public DateTime DeliveryTime { get; set; }

        public InterceptorType InterceptorType { get; set; }

        public MessageHeader[] OriginalHeaders { get; set; }

        public string Path { get; set; }

        public bool UpdateContentChanged { get; set; }

        /// <summary>
        /// The flag records assignment, not difference: setting the current value still raises it.
        /// </summary>
        public bool UpdateContent
        {
            get { return _updateContent; }
            set
            {
                _updateContent = value;
                UpdateContentChanged = true;
            }
        }

        public bool SubjectChanged { get; set; }

        public string Subject
        {
            get { return _subject; }
            set
            {
                _subject = value;
                SubjectChanged = true;
            }
        }

        public bool NewHeadersChanged { get; set; }

        /// <summary>
        /// Replacing the array raises the flag; editing its elements does not.
        /// </summary>
        public MessageHeader[] NewHeaders
        {
            get { return _newHeaders; }
            set
            {
                _newHeaders = value;
                NewHeadersChanged = true;
            }
        }


        public bool SclChanged { get; set; }

        /// <summary>
        /// Returns empty for Vsapi-built and blank instances until something assigns it.
        /// </summary>
        public string Scl
        {
            get { return _scl; }
            set
            {
                _scl = value;
                SclChanged = true;
            }
        }
    }
}
