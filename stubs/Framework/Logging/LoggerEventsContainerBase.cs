// Stand-in for the maker's framework library: the base of the containers that build the log event registry.
using System;
using System.Collections.Generic;

using Enterprise.Common.LiteContainer;
using Enterprise.Common.Logging;
using Enterprise.Logging.ComponentLogging;

namespace Common.Logging
{
    public abstract class LoggerEventsContainerBase
    {
        protected Func<EventRegistry> LoggerEventRegistry { get; set; }

        protected Func<CategoryCodeLookuper> LoggerCategoryCodesLookuper { get; set; }

        protected Func<CategoryCodeLookuper> CreateLoggerCategoryCodesLookuper(ILiteContainerContentManager liteContainer)
        {
            return liteContainer.RegisterSingleton(() => new CategoryCodeLookuper(LoggerEventRegistry()));
        }

        protected static IEnumerable<LogEventSettings> GetWatchdogAndInterceptorsCommonAntispamTransportAgentEvents()
        {
            return CreateCommonEvents(51001);
        }

        protected static IEnumerable<LogEventSettings> GetWatchdogAndInterceptorsCommonAntivirusTransportAgentEvents()
        {
            return CreateCommonEvents(51101);
        }

        protected static IEnumerable<LogEventSettings> GetWatchdogAndInterceptorsCommonAntivirusMailboxAgentEvents()
        {
            return CreateCommonEvents(51901);
        }

        protected static IEnumerable<LogEventSettings> GetWatchdogAndInterceptorsCommonConfigurationEvents()
        {
            return CreateCommonEvents(50101);
        }

        protected static IEnumerable<LogEventSettings> GetWatchdogAndInterceptorsCommonKernelEvents()
        {
            return CreateCommonEvents(50001);
        }

        /// <summary>
        /// Verbose takes the given id and Exception the next one.
        /// </summary>
        private static IEnumerable<LogEventSettings> CreateCommonEvents(int verboseEventId)
        {
            return new[]
            {
                LoggerEventsContainerUtils.CreateLogEventSettings(CommonLogEventType.Verbose, verboseEventId, EventSeverity.Verbose),
                LoggerEventsContainerUtils.CreateLogEventSettings(CommonLogEventType.Exception, verboseEventId + 1, EventSeverity.Error)
            };
        }
    }
}
