/*
 * Lists body formats, with Undefined as the zero default.
 */
namespace InterceptorContext.MessageProperties
{
    public enum BodyPartType
    {
        Undefined,
        Html,
        Rtf,
        Text
    }
}
