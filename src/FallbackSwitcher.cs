/*
 * Decides when to leave fallback mode. A periodic job, started in the constructor, resolves the
 * remote logger and writes one verbose entry through it. On success the fallback manager switches
 * to real mode and the job cancels itself. Dispose cancels the job.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;

using Enterprise.Common;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Services;
using Enterprise.Common.Threading;
using Enterprise.Logging;
using Enterprise.Logging.ComponentLogging;

namespace InterceptorContext
{
    public sealed class FallbackSwitcher : IDisposable
    {
        private readonly ICancelableDelayedJob _loggerInitializingJob;
        private readonly IProvider _serviceProvider;
        private readonly IEventIdResolverProvider _eventIdResolverProvider;
        private readonly IFallbackManager _fallbackManager;
        private readonly IResourceProvider _resourceProvider;

        public FallbackSwitcher(
            IDelayedJobExecuter delayedJobExecuter,
            IProvider serviceProvider,
            IEventIdResolverProvider eventIdResolverProvider,
            IFallbackManager fallbackManager,
            IResourceProvider resourceProvider)
        {
            _serviceProvider = serviceProvider;
            _eventIdResolverProvider = eventIdResolverProvider;
            _fallbackManager = fallbackManager;
            _resourceProvider = resourceProvider;

            // The check repeats every minute until it succeeds or Dispose cancels it.
            _loggerInitializingJob = delayedJobExecuter.StartPeriodicJobNow(
                TimeSpan.FromMinutes(1.0),
                CheckWatchdogAccessibility);
        }

        public void Dispose()
        {
            _loggerInitializingJob.Cancel();
        }

        private void CheckWatchdogAccessibility()
        {
            try
            {
                ILogger remoteLogger = _serviceProvider.GetService<ILogger>();
                // Resolving the logger is not enough; writing a test entry is what proves the
                // remote logger can be reached.
                EnsureLoggerIsFullyInitialized(_eventIdResolverProvider, remoteLogger);
            }
            catch (WatchdogNotAccessibleException)
            {
                // Within the first 30 minutes of uptime the failure is swallowed, and the next
                // periodic run tries again.
                if (IsSystemStarting())
                {
                    return;
                }

                // After 30 minutes of uptime the failure goes to the job executer. Other exception
                // types are never caught here.
                throw;
            }

            // Reached only after the test entry was written successfully.
            _fallbackManager.SwitchToRealMode();
            _loggerInitializingJob.Cancel();
        }

        private void EnsureLoggerIsFullyInitialized(IEventIdResolverProvider eventIdResolverProvider, ILogger logger)
        {
            try
            {
                // Only EndpointNotFoundException is converted to WatchdogNotAccessibleException;
                // any other failure during the write propagates as is.
                new ComponentLogger(logger, eventIdResolverProvider, "Kernel").WriteVerbose(
                    "Remote logger is initialized");
            }
            catch (EndpointNotFoundException ex)
            {
                throw new WatchdogNotAccessibleException(_resourceProvider, ex);
            }
        }

        private bool IsSystemStarting()
        {
            // Example: 12 minutes of uptime returns true, and 45 minutes returns false.
            return GetSystemUpTime() < TimeSpan.FromMinutes(30);
        }

        private TimeSpan GetSystemUpTime()
        {
            // Divides the Stopwatch tick count by the frequency to get seconds, and takes that
            // value as uptime. Example: 3,600,000,000 ticks at 10,000,000 per second gives 360
            // seconds, or 6 minutes.
            double seconds = (double)Stopwatch.GetTimestamp() / Stopwatch.Frequency;
            return TimeSpan.FromSeconds(seconds);
        }
    }
}
