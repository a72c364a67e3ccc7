/*
 * Stored message content that also exposes its body parts for antivirus scanning.
 */
using InterceptorContext.MessageProperties;

namespace InterceptorContext
{
    public interface IAntivirusStoredMessageContent : IStoredMessageContent
    {
        BodyPart[] BodyParts { get; }
    }
}
