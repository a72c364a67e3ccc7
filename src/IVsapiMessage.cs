/*
 * Message as seen on the Vsapi path: store location (database, mailbox, folder, url), names, part,
 * MIME and codepage details, virus info and attachment removal. MessageType and ScanType are
 * read-only; every other member here is settable.
 */
namespace InterceptorContext
{
    public interface IVsapiMessage : IMessage
    {
        string DatabaseName { get; set; }

        string MailboxName { get; set; }

        string FolderName { get; set; }

        string UrlName { get; set; }

        string SentRepresentingName { get; set; }

        string DisplayName { get; set; }

        string FileName { get; set; }

        string ReceivedByEmailAddress { get; set; }

        MessageType MessageType { get; }

        ScanType ScanType { get; }

        MessagePartType PartType { get; set; }

        string MimeType { get; set; }

        int Codepage { get; set; }

        string VirusInfo { get; set; }

        bool RemoveAttachment { get; set; }

        string[] DeletedAttachments { get; set; }
    }
}
