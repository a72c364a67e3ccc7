/*
 * Bundles what FallbackServiceBase needs for one service type: the fallback manager, a factory for
 * the primary service, an emergency replacement service and a logger for exceptions.
 */
using System;

using Enterprise.Common.Logging;
using Enterprise.Common.Services;

namespace InterceptorContext.FallbackServices
{
    public class FallbackServiceArguments<TService>
    {
        public FallbackServiceArguments(
            IFallbackManager fallbackManager,
            Func<TService> getWrappedService,
            TService emergencyService,
            IComponentLogger emergencyLogger)
        {
            FallbackManager = fallbackManager;
            GetWrappedService = getWrappedService;
            EmergencyService = emergencyService;
            EmergencyLogger = emergencyLogger;
        }

        public IFallbackManager FallbackManager { get; private set; }

        /// <summary>
        /// This is a factory rather than an instance, so every Invoke resolves the wrapped service
        /// again.
        /// </summary>
        public Func<TService> GetWrappedService { get; private set; }

        public TService EmergencyService { get; private set; }

        /// <summary>
        /// Receives each exception that the fallback manager reports through the logging callback.
        /// </summary>
        public IComponentLogger EmergencyLogger { get; private set; }
    }
}
