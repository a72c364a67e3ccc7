/*
 * Connects the antispam interceptor to the shared interceptor container base. The constructor
 * gives the base the subsystem name, a performance counter, and a factory for the logger events
 * container, all built over the same lite container. The overrides supply the counter category and
 * the two processors that the base asks for. The nested emergency processor passes each message
 * and returns the request's own property set as its changed set.
 */
using System;

using Enterprise.Common.LiteContainer;
using Enterprise.Common.LiteContainer.EagerInitialization;
using Enterprise.Common.PerformanceCounters;
using InterceptorContext.Containers;
using InterceptorContext.FallbackServices;
using InterceptorContext.MessageProperties;

namespace InterceptorContext.Example
{
    /// <summary>
    /// The antispam transport interceptor's container: its processor falls back to the emergency
    /// processor while the watchdog is unreachable.
    /// </summary>
    public sealed class AntispamInterceptorContainer : InterceptorContainerBase<IAntispamTransportProcessor>
    {
        public AntispamInterceptorContainer(ILiteContainer container, IEagerObjectsInitializer eagerObjectsInitializer)
            : base(
                container,
                eagerObjectsInitializer,
                "AntispamTransportAgent",
                new PerformanceCounterDescriptor("Average message processing time"),
                liteContainer => new InterceptorLoggerEventsContainer(liteContainer))
        {
        }

        /// <summary>
        /// The category is supplied as a function, and this one returns the same fixed text on
        /// every call. That text differs from the subsystem name given to the base constructor.
        /// </summary>
        protected override Func<string> PerformanceCounterCategoryName
        {
            get { return () => "Antispam Transport Agent"; }
        }

        /// <summary>
        /// Each call builds a new emergency processor. It uses nothing from the container or the
        /// watchdog.
        /// </summary>
        protected override IAntispamTransportProcessor CreateEmergencyMessageProcessor()
        {
            return new EmergencyAntispamProcessor();
        }

        /// <summary>
        /// The arguments are built by the base and forwarded unchanged; this container adds nothing
        /// to them.
        /// </summary>
        protected override IAntispamTransportProcessor CreateFallbackingMessageProcessor(
            FallbackServiceArguments<IAntispamTransportProcessor> arguments)
        {
            return new AntispamTransportFallbackProcessor(arguments);
        }

        /// <summary>
        /// Passes every message unscanned, with the interceptor's own edits.
        /// </summary>
        private sealed class EmergencyAntispamProcessor :
            EmergencyMessageProcessor<IAntispamTransportMessage>, IAntispamTransportProcessor
        {
            public EmergencyAntispamProcessor()
                : base(FilterAction.Pass)
            {
            }

            public AntispamTransportProcessorResult Process(AntispamTransportProcessorRequest processorRequest)
            {
                // Wraps the request's content id and property set in a message context for the
                // base Process overload. It pairs that verdict with a changed property set built
                // over the same property set, which Program later applies to the original message.
                return new AntispamTransportProcessorResult(
                    Process(new MessageContext<IAntispamTransportMessage>(processorRequest.ContentId, processorRequest.PropertySet)),
                    new AntispamTransportMessageChangedPropertySet(processorRequest.PropertySet));
            }
        }
    }
}
