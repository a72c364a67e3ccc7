/*
 * Builds the logging event registry for the interceptors as a map from subsystem name to subsystem
 * registry. Each subsystem registry starts from the event set shared by watchdog and interceptors.
 * The mailbox antivirus subsystem also adds its own scanner events. The registry is registered as
 * a singleton in the lite container, so the dictionary and all five subsystem registries are built
 * on first use. The explicit interface members hand out the same accessors that the base class
 * holds.
 */
using System;
using System.Collections.Generic;
using Common.Containers;
using Common.Logging;
using Enterprise.Common.Logging;
using Enterprise.Common.LiteContainer;
using Enterprise.Logging.ComponentLogging;

namespace InterceptorContext.Containers
{
    public class InterceptorLoggerEventsContainer : LoggerEventsContainerBase, ILoggerEventsContainer
    {
        public InterceptorLoggerEventsContainer(ILiteContainerContentManager liteContainer)
        {
            // A collection initializer calls Add for each pair, so a repeated subsystem name would
            // throw ArgumentException when the singleton is first built.
            LoggerEventRegistry = liteContainer.RegisterSingleton(() =>
                new EventRegistry(new Dictionary<string, SubsystemEventRegistry>()
                {
                    { "AntispamTransportAgent", CreateAntispamTransportAgentEventRegistry() },
                    { "AntivirusTransportAgent", CreateAntivirusTransportAgentEventRegistry() },
                    { "AntivirusMailboxAgent", CreateAntivirusMailboxAgentEventRegistry() },
                    { "Configuration", CreateConfigurationEventRegistry() },
                    { "Kernel", CreateKernelEventRegistry() }
                }));

            // The category code lookuper comes from the base class helper and is built over the
            // same container.
            LoggerCategoryCodesLookuper = CreateLoggerCategoryCodesLookuper(liteContainer);
        }

        private static SubsystemEventRegistry CreateAntispamTransportAgentEventRegistry()
        {
            return LoggerEventsContainerUtils.CreateSubsystemEventRegistry(
                GetWatchdogAndInterceptorsCommonAntispamTransportAgentEvents());
        }

        private static SubsystemEventRegistry CreateAntivirusTransportAgentEventRegistry()
        {
            return LoggerEventsContainerUtils.CreateSubsystemEventRegistry(
                GetWatchdogAndInterceptorsCommonAntivirusTransportAgentEvents());
        }

        /// <summary>
        /// Adds five mailbox-scanner events to the common set, each with its own number and
        /// severity. Only ExecutionError passes the extra "eventLog" argument.
        /// </summary>
        private static SubsystemEventRegistry CreateAntivirusMailboxAgentEventRegistry()
        {
            return LoggerEventsContainerUtils.CreateSubsystemEventRegistry(
                GetWatchdogAndInterceptorsCommonAntivirusMailboxAgentEvents(),
                LoggerEventsContainerUtils.CreateLogEventSettings(
                    MailboxScannerLogEventType.HandledMessage,
                    51903,
                    EventSeverity.Info),
                LoggerEventsContainerUtils.CreateLogEventSettings(
                    MailboxScannerLogEventType.ExecutionError,
                    51904,
                    EventSeverity.Error,
                    "eventLog"),
                LoggerEventsContainerUtils.CreateLogEventSettings(
                    MailboxScannerLogEventType.ScannerInitialization,
                    51905,
                    EventSeverity.Warning),
                LoggerEventsContainerUtils.CreateLogEventSettings(
                    MailboxScannerLogEventType.ScannerTermination,
                    51906,
                    EventSeverity.Warning),
                LoggerEventsContainerUtils.CreateLogEventSettings(
                    MailboxScannerLogEventType.MessageWasSkippedBecauseItsPropertiesWereUnavailable,
                    51907,
                    EventSeverity.Warning));
        }

        private static SubsystemEventRegistry CreateConfigurationEventRegistry()
        {
            return LoggerEventsContainerUtils.CreateSubsystemEventRegistry(
                GetWatchdogAndInterceptorsCommonConfigurationEvents());
        }

        private static SubsystemEventRegistry CreateKernelEventRegistry()
        {
            return LoggerEventsContainerUtils.CreateSubsystemEventRegistry(
                GetWatchdogAndInterceptorsCommonKernelEvents());
        }

        /// <summary>
        /// Explicit implementations return the base-class accessors unchanged, so callers that use
        /// the interface and callers that use the class get the same singleton.
        /// </summary>
        Func<EventRegistry> ILoggerEventsContainer.LoggerEventRegistry
        {
            get { return LoggerEventRegistry; }
        }

        Func<CategoryCodeLookuper> ILoggerEventsContainer.LoggerCategoryCodesLookuper
        {
            get { return LoggerCategoryCodesLookuper; }
        }
    }
}
