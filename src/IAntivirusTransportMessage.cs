/*
 * Transport message extended with writable antivirus outcomes (stamp, attachments to add or
 * remove, infected flag) and read-only attachments and stored body parts.
 */
using Common.Emailing;
using InterceptorContext.MessageProperties;

namespace InterceptorContext
{
    public interface IAntivirusTransportMessage : ITransportMessage
    {
        uint AntivirusStamp { get; set; }

        AttachmentToAddInfo[] AttachmentsToAdd { get; set; }

        bool HasInfectedAttachmentsThatShouldBeRemoved { get; set; }

        string[] AttachmentNamesToRemove { get; set; }

        AntivirusMessageAttachment[] Attachments { get; }

        BodyPart[] ObjectStoredMailBodies { get; }
    }
}
