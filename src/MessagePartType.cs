/*
 * Tells whether a scanned message part is the body or an attachment.
 */
namespace InterceptorContext
{
    public enum MessagePartType
    {
        Body,
        Attachment
    }
}
