/*
 * Puts the provider's server info header at the front of a message's new headers unless the setter
 * was built to skip it. The header is not added when a header with the same name and value,
 * ignoring case, already exists.
 */
using Common.Emailing;

using Enterprise.Common;

namespace InterceptorContext
{
    public class ServerInfoHeaderSetter : IServerInfoHeaderSetter
    {
        private readonly IServerInfoHeaderProvider _serverInfoHeaderProvider;
        private readonly bool _skipServerInfoHeader;

        public ServerInfoHeaderSetter(IServerInfoHeaderProvider serverInfoHeaderProvider, bool skipServerInfoHeader)
        {
            _serverInfoHeaderProvider = serverInfoHeaderProvider;
            _skipServerInfoHeader = skipServerInfoHeader;
        }

        public void SetServerInfoHeader(IMessage message)
        {
            if (_skipServerInfoHeader)
            {
                return;
            }

            message.AddFirstHeaderIfNotExists(_serverInfoHeaderProvider.MessageHeader);
        }
    }
}
