// Stand-in for the maker's framework library: a component's logger over a logger and the event registry.
using System;

using Enterprise.Common.Logging;

namespace Enterprise.Logging.ComponentLogging
{
    public class ComponentLogger : IComponentLogger
    {
        private readonly ILogger _logger;
        private readonly IEventIdResolverProvider _resolver;
        private readonly string _componentId;

        public ComponentLogger(ILogger logger, IEventIdResolverProvider resolver, string componentId)
        {
            _logger = logger;
            _resolver = resolver;
            _componentId = componentId;
        }

        public void WriteVerbose(string message)
        {
            Write(message, CommonLogEventType.Verbose);
        }

        public void WriteException(Exception exception)
        {
            Write(exception.ToString(), CommonLogEventType.Exception);
        }

        private void Write(string message, CommonLogEventType eventType)
        {
            LogEventSettings settings = _resolver.Resolve(_componentId, eventType);
            _logger.Write(message, settings.Severity, _componentId, settings.EventId);
        }
    }
}
