/*
 * Holds a serializable copy of an antivirus transport message's properties. The stamp, the
 * attachments to add and the attachment names to remove each record an assignment in a matching
 * Changed flag. AntivirusTransportMessageChangedPropertySet copies these flags and applies only
 * the flagged values.
 */
using System;

namespace InterceptorContext.MessageProperties
{
    /// <summary>
    ///     Свойства транспортного сообщения анти-вируса для указания контролируемых свойств сообщения при его отправке на
    ///     сервер.
    /// </summary>
    [Serializable]
    public sealed class AntivirusTransportMessageProperties : MessagePropertiesBase, IAntivirusTransportMessage
    {
        private uint _antivirusStamp;

        /// <summary>
        /// Both arrays start empty, so default construction never gives null.
        /// </summary>
        private AttachmentToAddInfo[] _attachmentsToAdd = new AttachmentToAddInfo[0];

        private string[] _attachmentNamesToRemove = new string[0];

        /// <summary>
        ///     Конструктор.
        /// </summary>
        /// <remarks>
        ///     Используется для сериализации сущности.
        /// </remarks>
        public AntivirusTransportMessageProperties()
        {
            // Only the auto-properties need setting here; the backed values already have their
            // defaults.
            MimeHeaderFrom = string.Empty;
            Attachments = new Common.Emailing.AntivirusMessageAttachment[0];
            ObjectStoredMailBodies = new BodyPart[0];
        }

        /// <summary>
        ///     Конструктор.
        /// </summary>
        /// <param name="message">Транспортное сообщение анти-вируса.</param>
        public AntivirusTransportMessageProperties(IAntivirusTransportMessage message)
            : base(message)
        {
            MimeHeaderFrom = message.MimeHeaderFrom;
            Attachments = message.Attachments;
            ObjectStoredMailBodies = message.ObjectStoredMailBodies;
            // Assigns the backing fields instead of the setters, so all three Changed flags stay
            // false after copying from a message.
            _antivirusStamp = message.AntivirusStamp;
            _attachmentsToAdd = message.AttachmentsToAdd;
            _attachmentNamesToRemove = message.AttachmentNamesToRemove;
        }

        public string MimeHeaderFrom { get; set; }

        public Common.Emailing.AntivirusMessageAttachment[] Attachments { get; set; }

        public BodyPart[] ObjectStoredMailBodies { get; set; }

        public bool AntivirusStampChanged { get; set; }

        public uint AntivirusStamp
        {
            get { return _antivirusStamp; }
            set
            {
                _antivirusStamp = value;
                // Any assignment, including the same value, sets the flag; nothing here resets it.
                AntivirusStampChanged = true;
            }
        }

        public bool AttachmentsToAddChanged { get; set; }

        public AttachmentToAddInfo[] AttachmentsToAdd
        {
            get { return _attachmentsToAdd; }
            set
            {
                _attachmentsToAdd = value;
                AttachmentsToAddChanged = true;
            }
        }

        /// <summary>
        /// Has no Changed flag and the copying constructor does not set it, so a copied instance
        /// starts with false.
        /// </summary>
        public bool HasInfectedAttachmentsThatShouldBeRemoved { get; set; }

        public bool AttachmentNamesToRemoveChanged { get; set; }

        public string[] AttachmentNamesToRemove
        {
            get { return _attachmentNamesToRemove; }
            set
            {
                _attachmentNamesToRemove = value;
                AttachmentNamesToRemoveChanged = true;
            }
        }
    }
}
