/*
 * Serializable change set for the Vsapi-specific message members: for each member it holds a value
 * and a Changed flag, filled from a MessageProperties snapshot and replayed onto a live
 * IVsapiMessage. The constructor copies every value along with its flag, and the base constructor
 * also receives the snapshot. ApplySpecificProperties writes only the members whose flag is true
 * and leaves the rest of the target untouched.
 */
using System;

namespace InterceptorContext.MessageProperties
{
    /*
     * This class duplicates properties from both 
     * weakly-typed message implementation and MessageProperties because serialization
     * of array requires type of element to be known in compile time.
     */

    [Serializable]
    public class VsapiMessageChangedPropertySet : MessageChangedPropertySetBase<IVsapiMessage>
    {
        /// <summary>
        /// Leaves every flag false, so applying such an instance writes no Vsapi-specific member.
        /// </summary>
        public VsapiMessageChangedPropertySet()
        {
        }

        /// <summary>
        /// Values are copied even when unflagged, but they are ignored on apply. Example: if only
        /// FolderName was assigned "Inbox" on properties, FolderNameChanged is true here and apply
        /// sets just FolderName.
        /// </summary>
        public VsapiMessageChangedPropertySet(MessageProperties properties)
            : base(properties)
        {
            DatabaseNameChanged = properties.DatabaseNameChanged;
            DatabaseName = properties.DatabaseName;

            MailboxNameChanged = properties.MailboxNameChanged;
            MailboxName = properties.MailboxName;

            FolderNameChanged = properties.FolderNameChanged;
            FolderName = properties.FolderName;

            UrlNameChanged = properties.UrlNameChanged;
            UrlName = properties.UrlName;

            SentRepresentingNameChanged = properties.SentRepresentingNameChanged;
            SentRepresentingName = properties.SentRepresentingName;

            DisplayNameChanged = properties.DisplayNameChanged;
            DisplayName = properties.DisplayName;

            FileNameChanged = properties.FileNameChanged;
            FileName = properties.FileName;

            ReceivedByEmailAddressChanged = properties.ReceivedByEmailAddressChanged;
            ReceivedByEmailAddress = properties.ReceivedByEmailAddress;

            PartTypeChanged = properties.PartTypeChanged;
            PartType = properties.PartType;

            MimeTypeChanged = properties.MimeTypeChanged;
            MimeType = properties.MimeType;

            CodepageChanged = properties.CodepageChanged;
            Codepage = properties.Codepage;

            VirusInfoChanged = properties.VirusInfoChanged;
            VirusInfo = properties.VirusInfo;

            RemoveAttachmentChanged = properties.RemoveAttachmentChanged;
            RemoveAttachment = properties.RemoveAttachment;

            DeletedAttachmentsChanged = properties.DeletedAttachmentsChanged;
            // Shares the snapshot's array reference rather than cloning it.
            DeletedAttachments = properties.DeletedAttachments;
        }

        /// <summary>
        /// Plain auto-properties: assigning a value here does not raise its flag, so a caller
        /// editing this set must set both the value and the flag.
        /// </summary>
        public string DatabaseName { get; set; }

        public bool DatabaseNameChanged { get; set; }

        public string MailboxName { get; set; }

        public bool MailboxNameChanged { get; set; }

        public string FolderName { get; set; }

        public bool FolderNameChanged { get; set; }

        public string UrlName { get; set; }

        public bool UrlNameChanged { get; set; }

        public string SentRepresentingName { get; set; }

        public bool SentRepresentingNameChanged { get; set; }

        public string DisplayName { get; set; }

        public bool DisplayNameChanged { get; set; }

        public string FileName { get; set; }

        public bool FileNameChanged { get; set; }

        public string ReceivedByEmailAddress { get; set; }

        public bool ReceivedByEmailAddressChanged { get; set; }

        /// <summary>
        /// The value-typed members PartType and Codepage always carry a value; only the flag
        /// decides whether it is applied.
        /// </summary>
        public MessagePartType PartType { get; set; }

        public bool PartTypeChanged { get; set; }

        public string MimeType { get; set; }

        public bool MimeTypeChanged { get; set; }

        public int Codepage { get; set; }

        public bool CodepageChanged { get; set; }

        public string VirusInfo { get; set; }

        public bool VirusInfoChanged { get; set; }

        public bool RemoveAttachment { get; set; }

        public bool RemoveAttachmentChanged { get; set; }

        public string[] DeletedAttachments { get; set; }

        public bool DeletedAttachmentsChanged { get; set; }

        /// <summary>
        /// Each write goes through the target's own setter, so if the target is a
        /// MessageProperties, its matching Changed flags are raised in turn. A null message throws
        /// NullReferenceException at the first flagged member and is never touched when no flag is
        /// set.
        /// </summary>
        protected override void ApplySpecificProperties(IVsapiMessage message)
        {
            if (DatabaseNameChanged)
            {
                message.DatabaseName = DatabaseName;
            }

            if (MailboxNameChanged)
            {
                message.MailboxName = MailboxName;
            }

            if (FolderNameChanged)
            {
                message.FolderName = FolderName;
            }

            if (UrlNameChanged)
            {
                message.UrlName = UrlName;
            }

            if (SentRepresentingNameChanged)
            {
                message.SentRepresentingName = SentRepresentingName;
            }

            if (DisplayNameChanged)
            {
                message.DisplayName = DisplayName;
            }

            if (FileNameChanged)
            {
                message.FileName = FileName;
            }

            if (ReceivedByEmailAddressChanged)
            {
                message.ReceivedByEmailAddress = ReceivedByEmailAddress;
            }

            if (PartTypeChanged)
            {
                message.PartType = PartType;
            }

            if (MimeTypeChanged)
            {
                message.MimeType = MimeType;
            }

            if (CodepageChanged)
            {
                // When flagged, Codepage 0 is written rather than treated as absent.
                message.Codepage = Codepage;
            }

            if (VirusInfoChanged)
            {
                message.VirusInfo = VirusInfo;
            }

            // A true flag with RemoveAttachment false still writes false, replacing any earlier
            // true on the target.
            if (RemoveAttachmentChanged)
            {
                message.RemoveAttachment = RemoveAttachment;
            }

            // Writes the array reference as held, null included.
            if (DeletedAttachmentsChanged)
            {
                message.DeletedAttachments = DeletedAttachments;
            }
        }
    }
}
