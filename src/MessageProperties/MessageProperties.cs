/*
 * Serializable property snapshot of a Vsapi message that tracks, member by member, whether a value
 * has been assigned since construction. The copying constructor lets the base copy the common
 * IMessage members, then writes the Vsapi values straight into the backing fields, so every
 * Changed flag starts false. Later assignments through the public setters raise the matching flag.
 * VsapiMessageChangedPropertySet reads these values and flags and replays only the flagged members
 * onto a live message.
 */
using System;
using Common.Emailing;

namespace InterceptorContext.MessageProperties
{
    [Serializable]
    public sealed class MessageProperties : MessagePropertiesBase, IVsapiMessage
    {
        /// <summary>
        /// Backing fields. Writing them directly bypasses the setters below, which is how the
        /// copying constructor avoids raising Changed flags.
        /// </summary>
        private MessagePartType _partType;
        private int _codepage;
        private bool _removeAttachment;
        /// <summary>
        /// Starts null, unlike the string fields, which start empty. The copying constructor fills
        /// neither this field nor _removeAttachment, so both keep their defaults there.
        /// </summary>
        private string[] _deletedAttachments;
        private string _databaseName = string.Empty;
        private string _mailboxName = string.Empty;
        private string _folderName = string.Empty;
        private string _urlName = string.Empty;
        private string _sentRepresentingName = string.Empty;
        private string _displayName = string.Empty;
        private string _fileName = string.Empty;
        private string _receivedByEmailAddress = string.Empty;
        private string _mimeType = string.Empty;
        private string _virusInfo = string.Empty;

        /// <summary>
        /// Parameterless: the Vsapi strings start empty, Codepage is 0, PartType is Body (the zero
        /// member), DeletedAttachments is null and all flags are false.
        /// </summary>
        public MessageProperties()
        {
        }

        /// <summary>
        /// A null message throws NullReferenceException as soon as the base reads its first member.
        /// Example: a source with FolderName "Inbox" yields FolderName "Inbox" here, but
        /// FolderNameChanged stays false.
        /// </summary>
        public MessageProperties(IVsapiMessage message)
            : base(message)
        {
            MessageType = message.MessageType;
            ScanType = message.ScanType;
            _databaseName = message.DatabaseName;
            _mailboxName = message.MailboxName;
            _folderName = message.FolderName;
            _urlName = message.UrlName;
            _sentRepresentingName = message.SentRepresentingName;
            _displayName = message.DisplayName;
            _fileName = message.FileName;
            _receivedByEmailAddress = message.ReceivedByEmailAddress;
            _partType = message.PartType;
            _mimeType = message.MimeType;
            _codepage = message.Codepage;
            _virusInfo = message.VirusInfo;
        }

        /// <summary>
        /// These have no Changed flag and VsapiMessageChangedPropertySet does not copy them, so
        /// they never travel back to a target message.
        /// </summary>
        public MessageType MessageType { get; set; }

        public ScanType ScanType { get; set; }

        /// <summary>
        /// The DatabaseName setter raises this flag on any assignment, even of the same value.
        /// Nothing in this class lowers it, though it is publicly settable.
        /// </summary>
        public bool DatabaseNameChanged { get; set; }

        public string DatabaseName
        {
            get { return _databaseName; }
            set
            {
                _databaseName = value;
                DatabaseNameChanged = true;
            }
        }

        public bool MailboxNameChanged { get; set; }

        public string MailboxName
        {
            get { return _mailboxName; }
            set
            {
                _mailboxName = value;
                MailboxNameChanged = true;
            }
        }

        public bool FolderNameChanged { get; set; }

        public string FolderName
        {
            get { return _folderName; }
            set
            {
                _folderName = value;
                FolderNameChanged = true;
            }
        }

        public bool UrlNameChanged { get; set; }

        public string UrlName
        {
            get { return _urlName; }
            set
            {
                _urlName = value;
                UrlNameChanged = true;
            }
        }

        public bool SentRepresentingNameChanged { get; set; }

        public string SentRepresentingName
        {
            get { return _sentRepresentingName; }
            set
            {
                _sentRepresentingName = value;
                SentRepresentingNameChanged = true;
            }
        }

        public bool DisplayNameChanged { get; set; }

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                DisplayNameChanged = true;
            }
        }

        public bool FileNameChanged { get; set; }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                FileNameChanged = true;
            }
        }

        public bool ReceivedByEmailAddressChanged { get; set; }

        public string ReceivedByEmailAddress
        {
            get { return _receivedByEmailAddress; }
            set
            {
                _receivedByEmailAddress = value;
                ReceivedByEmailAddressChanged = true;
            }
        }

        public bool PartTypeChanged { get; set; }

        public MessagePartType PartType
        {
            get { return _partType; }
            set
            {
                _partType = value;
                PartTypeChanged = true;
            }
        }

        public bool MimeTypeChanged { get; set; }

        public string MimeType
        {
            get { return _mimeType; }
            set
            {
                _mimeType = value;
                MimeTypeChanged = true;
            }
        }

        public bool CodepageChanged { get; set; }

        /// <summary>
        /// Assigning 0 still counts as a change, because the flag tracks assignment rather than a
        /// differing value.
        /// </summary>
        public int Codepage
        {
            get { return _codepage; }
            set
            {
                _codepage = value;
                CodepageChanged = true;
            }
        }

        public bool VirusInfoChanged { get; set; }

        public string VirusInfo
        {
            get { return _virusInfo; }
            set
            {
                _virusInfo = value;
                VirusInfoChanged = true;
            }
        }

        public bool RemoveAttachmentChanged { get; set; }

        /// <summary>
        /// Setting false still raises RemoveAttachmentChanged, so an apply will write false onto
        /// the target.
        /// </summary>
        public bool RemoveAttachment
        {
            get { return _removeAttachment; }
            set
            {
                _removeAttachment = value;
                RemoveAttachmentChanged = true;
            }
        }

        public bool DeletedAttachmentsChanged { get; set; }

        /// <summary>
        /// Stores the caller's array reference. Editing its elements later changes what is seen
        /// here but does not raise the flag; only assigning an array does.
        /// </summary>
        public string[] DeletedAttachments
        {
            get { return _deletedAttachments; }
            set
            {
                _deletedAttachments = value;
                DeletedAttachmentsChanged = true;
            }
        }
    }
}
