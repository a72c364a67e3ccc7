/*
 * Tests for property snapshots and the changed-property sets built from them. A snapshot is copied
 * from an original, edited, and wrapped in a changed-property set. ApplyTo then writes to a target
 * only the properties edited in the snapshot, leaving the rest as they are, including values
 * changed on the target in the meantime. This is covered for antispam, antivirus and VSAPI
 * properties, along with the text dump of a request.
 */
using System;

using Common.Emailing;
using InterceptorContext.MessageProperties;
using Xunit;

namespace InterceptorContext.Tests
{
    /// <summary>
    /// The property classes implement the message interfaces, so they also serve as the originals.
    /// </summary>
    public class MessagePropertiesTests
    {
        private static readonly MessageHeader SpamHeader = new MessageHeader("X-Spam", "yes");

        [Fact]
        public void AntispamSnapshotWritesBackItsEditsAndSkipsTheSubjectOnRequest()
        {
            var original = new AntispamTransportMessageProperties { Subject = "offer", Scl = "1", AcceptedDomains = "a.com" };
            // The assertions on the original after ApplyTo rely on these edits staying in the
            // snapshot until they are applied.
            var snapshot = new AntispamTransportMessageProperties(original);
            snapshot.Scl = "7";
            snapshot.AcceptedDomains = "b.com";
            snapshot.Subject = "[SPAM] offer";
            snapshot.NewHeaders = new[] { SpamHeader };
            snapshot.UpdateContent = true;
            var changes = new AntispamTransportMessageChangedPropertySet(snapshot);

            // With skipSubjectApplying set, every edit except the subject is written. The second
            // ApplyTo without the flag then writes the subject too, so the flag suppresses it only
            // for that one call.
            changes.ApplyTo(original, skipSubjectApplying: true);

            Assert.Equal("offer", original.Subject);
            Assert.Equal("7", original.Scl);
            Assert.Equal("b.com", original.AcceptedDomains);
            Assert.Equal(new[] { SpamHeader }, original.NewHeaders);
            Assert.True(original.UpdateContent);

            changes.ApplyTo(original);

            Assert.Equal("[SPAM] offer", original.Subject);
        }

        [Fact]
        public void UneditedAntispamSnapshotWritesNothingBack()
        {
            var original = new AntispamTransportMessageProperties { Subject = "offer", Scl = "1", AcceptedDomains = "a.com" };
            // The snapshot is never edited. The target holds different values, so any write-back,
            // even of the snapshot's unchanged copies, would show in the assertions.
            var changes = new AntispamTransportMessageChangedPropertySet(new AntispamTransportMessageProperties(original));
            var target = new AntispamTransportMessageProperties
            {
                Subject = "other", Scl = "5", AcceptedDomains = "c.com", NewHeaders = new[] { SpamHeader }, UpdateContent = true
            };

            changes.ApplyTo(target);

            Assert.Equal("other", target.Subject);
            Assert.Equal("5", target.Scl);
            Assert.Equal("c.com", target.AcceptedDomains);
            Assert.Equal(new[] { SpamHeader }, target.NewHeaders);
            Assert.True(target.UpdateContent);
        }

        [Fact]
        public void AntivirusSnapshotWritesBackItsEdits()
        {
            var original = new AntivirusTransportMessageProperties { Scl = "0" };
            var snapshot = new AntivirusTransportMessageProperties(original);
            var attachment = new AttachmentToAddInfo("report.txt", "removed: eicar.com");
            // The stamp is compared with 42u below, so it is an unsigned integer.
            snapshot.AntivirusStamp = 42;
            snapshot.AttachmentsToAdd = new[] { attachment };
            snapshot.AttachmentNamesToRemove = new[] { "eicar.com" };
            snapshot.HasInfectedAttachmentsThatShouldBeRemoved = true;
            snapshot.Scl = "9";

            new AntivirusTransportMessageChangedPropertySet(snapshot).ApplyTo(original);

            Assert.Equal(42u, original.AntivirusStamp);
            Assert.Equal(new[] { attachment }, original.AttachmentsToAdd);
            Assert.Equal(new[] { "eicar.com" }, original.AttachmentNamesToRemove);
            Assert.True(original.HasInfectedAttachmentsThatShouldBeRemoved);
            Assert.Equal("9", original.Scl);
        }

        [Fact]
        public void UneditedAntivirusSnapshotKeepsTheTargetsAttachmentsAndStamp()
        {
            // Snapshot of an empty original, never edited; its empty attachment lists and zero
            // stamp must not overwrite the target's values.
            var changes = new AntivirusTransportMessageChangedPropertySet(
                new AntivirusTransportMessageProperties(new AntivirusTransportMessageProperties()));
            var target = new AntivirusTransportMessageProperties
            {
                AntivirusStamp = 7,
                AttachmentsToAdd = new[] { new AttachmentToAddInfo("a.txt", "a") },
                AttachmentNamesToRemove = new[] { "b.exe" }
            };

            changes.ApplyTo(target);

            Assert.Equal(7u, target.AntivirusStamp);
            Assert.Single(target.AttachmentsToAdd);
            Assert.Equal(new[] { "b.exe" }, target.AttachmentNamesToRemove);
        }

        [Fact]
        public void VsapiSnapshotWritesBackOnlyItsEdits()
        {
            var original = new MessageProperties.MessageProperties { FolderName = "Inbox", VirusInfo = string.Empty, Codepage = 1252 };
            var snapshot = new MessageProperties.MessageProperties(original);
            snapshot.VirusInfo = "EICAR-Test-File";
            snapshot.RemoveAttachment = true;
            snapshot.DeletedAttachments = new[] { "eicar.com" };
            snapshot.PartType = MessagePartType.Attachment;
            // Changed on the original after the snapshot was taken, so the snapshot still holds
            // Inbox. Because the snapshot never edited FolderName, Junk must survive ApplyTo, and
            // Codepage must stay 1252.
            original.FolderName = "Junk";

            new VsapiMessageChangedPropertySet(snapshot).ApplyTo(original);

            Assert.Equal("EICAR-Test-File", original.VirusInfo);
            Assert.True(original.RemoveAttachment);
            Assert.Equal(new[] { "eicar.com" }, original.DeletedAttachments);
            Assert.Equal(MessagePartType.Attachment, original.PartType);
            Assert.Equal("Junk", original.FolderName);
            Assert.Equal(1252, original.Codepage);
        }

        [Fact]
        public void RequestDumpsItsPropertySet()
        {
            var properties = new AntispamTransportMessageProperties { Subject = "offer", NewHeaders = new[] { SpamHeader } };

            // The dump starts with the properties type name and shows each property as
            // {Name:value}. A header array is shown as nested {header text}, and an unset property
            // such as AcceptedDomains is shown with an empty value.
            string dump = new AntispamTransportProcessorRequest(Guid.NewGuid(), properties).ToString();

            Assert.StartsWith("AntispamTransportMessageProperties:", dump);
            Assert.Contains("{Subject:offer}", dump);
            Assert.Contains("{NewHeaders:{X-Spam: yes}}", dump);
            Assert.Contains("{AcceptedDomains:}", dump);
        }
    }
}
