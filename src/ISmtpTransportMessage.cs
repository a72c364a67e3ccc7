/*
 * Transport message plus the SMTP session's hello domain and client address.
 */
namespace InterceptorContext
{
    public interface ISmtpTransportMessage : ITransportMessage
    {
        string SessionHelloDomain { get; }

        string SessionClientAddress { get; }
    }
}
