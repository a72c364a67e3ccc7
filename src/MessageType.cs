/*
 * Lists message origins, with Unknown as the zero default.
 */
namespace InterceptorContext
{
    public enum MessageType
    {
        Unknown,
        Smtp,
        Exchange
    }
}
