/*
 * Tests FallbackSwitcher, built over a hand-run job executer, the in-process watchdog, the event
 * registry, a shared OnDemandFallbackManager and the English texts. The tests rely on the
 * constructor passing its periodic check to StartPeriodicJobNow; RunOnce then runs that check
 * once. When the watchdog's logger answers, the check is expected to write one verbose Kernel line
 * to it, switch the manager to real mode and cancel the job. When nothing listens, the manager
 * stays in fallback mode and the job keeps running.
 */
using System;
using System.IO;

using Common.Containers;
using Common.Services;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Scheduling;
using Enterprise.Common.Services;
using Enterprise.Common.Threading;
using Enterprise.Logging.ComponentLogging;
using InterceptorContext.Containers;
using Xunit;

// The switcher's test reads standard error, where the start-up log goes: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InterceptorContext.Tests
{
    public class FallbackSwitcherTests
    {
        private readonly WatchdogServiceProvider _watchdog = new WatchdogServiceProvider();
        /// <summary>
        /// A three-minute reconnect lag with the real clock. These tests never wait for the lag.
        /// </summary>
        private readonly OnDemandFallbackManager _manager =
            new OnDemandFallbackManager(new FallbackManager(TimeSpan.FromMinutes(3), new CurrentTimeProvider()));
        private readonly EventRegistry _registry =
            ((ILoggerEventsContainer)new InterceptorLoggerEventsContainer(new LiteContainer())).LoggerEventRegistry();
        /// <summary>
        /// Runs the check through the job executer of a startup container, but only when a test
        /// calls RunOnce.
        /// </summary>
        private readonly ManualDelayedJobExecuter _executer =
            new ManualDelayedJobExecuter(new StartupContainer(new LiteContainer()).JobExecuter());

        public FallbackSwitcherTests()
        {
            // The switcher is not kept; the tests reach it only through the job it hands to the
            // executer.
            new FallbackSwitcher(_executer, _watchdog, _registry, _manager, new ResourceProvider());
        }

        [Fact]
        public void FirstCheckAnsweredByTheWatchdogsLoggerSwitchesToRealModeAndStops()
        {
            var remoteLogger = new RecordingLogger();
            _watchdog.Publish<ILogger>(remoteLogger);

            _executer.RunOnce();

            // The expected line carries the registry's verbose id for category Kernel.
            int eventId = _registry.Resolve("Kernel", CommonLogEventType.Verbose).EventId;
            Assert.Equal(new[] { "Verbose|Kernel|" + eventId + "|Remote logger is initialized" }, remoteLogger.Entries);
            Assert.True(InRealMode());
            Assert.True(_executer.Cancelled);
        }

        [Fact]
        public void UnreachableWatchdogKeepsFallbackAndIsReportedOnlyAfterSystemStart()
        {
            var standardError = new StringWriter();
            TextWriter saved = Console.Error;
            // Standard error is captured for the single run and restored in finally, even if the
            // run throws.
            Console.SetError(standardError);
            try
            {
                _executer.RunOnce();
            }
            finally
            {
                Console.SetError(saved);
            }

            Assert.False(InRealMode());
            Assert.False(_executer.Cancelled);
            // Environment.TickCount64 counts milliseconds since the system started. Within the
            // first 30 minutes the unreachable watchdog is expected to be reported nowhere. After
            // that, standard error must hold the exception name and ResourceProvider's text.
            if (TimeSpan.FromMilliseconds(Environment.TickCount64) < TimeSpan.FromMinutes(30))
            {
                Assert.Empty(standardError.ToString());
            }
            else
            {
                Assert.Contains(
                    "WatchdogNotAccessibleException: The watchdog service is not accessible.",
                    standardError.ToString());
            }
        }

        private bool InRealMode()
        {
            // Reads the mode by which of the first two delegates InvokeSafely runs: true from the
            // first means real mode. Both exception handlers answer false or do nothing.
            return _manager.InvokeSafely(() => true, () => false, exception => false, exception => { }, false);
        }

        /// <summary>
        /// Runs the periodic job through the job executer only when the test asks.
        /// </summary>
        private sealed class ManualDelayedJobExecuter : IDelayedJobExecuter, ICancelableDelayedJob
        {
            private readonly IJobExecuter _jobExecuter;
            /// <summary>
            /// Null until StartPeriodicJobNow is called, so RunOnce works only after the switcher
            /// has been built.
            /// </summary>
            private Action _job;

            public ManualDelayedJobExecuter(IJobExecuter jobExecuter)
            {
                _jobExecuter = jobExecuter;
            }

            public bool Cancelled { get; private set; }

            /// <summary>
            /// The period is ignored. Returning this object means the switcher's Cancel only sets
            /// Cancelled.
            /// </summary>
            public ICancelableDelayedJob StartPeriodicJobNow(TimeSpan period, Action job)
            {
                _job = job;
                return this;
            }

            public void RunOnce()
            {
                _jobExecuter.Execute(_job);
            }

            public void Cancel()
            {
                Cancelled = true;
            }
        }
    }
}
