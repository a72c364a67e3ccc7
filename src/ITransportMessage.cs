/*
 * Transport-level message that adds the MIME From header and a settable Scl value.
 */
namespace InterceptorContext
{
    public interface ITransportMessage : IMessage
    {
        string MimeHeaderFrom { get; }

        string Scl { get; set; }
    }
}
