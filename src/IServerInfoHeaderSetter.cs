/*
 * Contract for writing a server-information header onto a message.
 */
namespace InterceptorContext
{
    public interface IServerInfoHeaderSetter
    {
        void SetServerInfoHeader(IMessage message);
    }
}
