// Stand-in for the maker's framework library: the header that names the server which handled a message.
namespace Common.Emailing
{
    public interface IServerInfoHeaderProvider
    {
        MessageHeader MessageHeader { get; }
    }

    public class ServerInfoHeaderProvider : IServerInfoHeaderProvider
    {
        public ServerInfoHeaderProvider(string serverFqdn)
        {
            MessageHeader = new MessageHeader("X-KSE-ServerInfo", serverFqdn);
        }

        public MessageHeader MessageHeader { get; private set; }
    }
}
