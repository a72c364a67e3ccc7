/*
 * Tests how AntispamInterceptorContainer is wired when its LiteContainer's "RemoteServiceProvider"
 * entry is replaced by the in-process WatchdogServiceProvider, so a remote service exists only
 * once a test publishes it. The first test starts the eager objects and polls until the processor
 * answers from the remote scanner. It then checks that the container's logger writes remotely only
 * after that point. Other tests cover the server info header, the delay counter and handler, the
 * event registry's ids and severities, and reading the data folder path through the folder-based
 * registry helper.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Common.Containers;
using Common.Services;
using Enterprise.Common;
using Enterprise.Common.Helpers;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.LiteContainer.EagerInitialization;
using Enterprise.Common.Logging;
using Enterprise.Common.Melnotec;
using Enterprise.Common.PerformanceCounters;
using Enterprise.Logging.ComponentLogging;
using InterceptorContext.Containers;
using InterceptorContext.Example;
using InterceptorContext.MessageProperties;
using Xunit;

namespace InterceptorContext.Tests
{
    public class ContainerTests
    {
        /// <summary>
        /// Every container built on _liteContainer reaches remote services through this object. Its
        /// proxies look the service up at each call, so a service can be published before or after
        /// the container is built.
        /// </summary>
        private readonly WatchdogServiceProvider _watchdog = new WatchdogServiceProvider();
        private readonly LiteContainer _liteContainer = new LiteContainer();
        /// <summary>
        /// Gathers the objects the containers register for eager start. The first test expects no
        /// switch to real mode until it calls InitializeAll.
        /// </summary>
        private readonly EagerObjectsInitializer _eagerObjects = new EagerObjectsInitializer();
        /// <summary>
        /// Built over its own LiteContainer, apart from any container under test. The tests read
        /// event ids from it and expect the containers' loggers to write the same ids.
        /// </summary>
        private readonly EventRegistry _events =
            ((ILoggerEventsContainer)new InterceptorLoggerEventsContainer(new LiteContainer())).LoggerEventRegistry();

        public ContainerTests()
        {
            // Must be in place before any container is built on _liteContainer. A container built
            // on another LiteContainer, such as the skipping one below, does not get this
            // watchdog.
            _liteContainer.Override("RemoteServiceProvider", () => _watchdog);
        }

        [Fact]
        public void ProcessorAndLoggerTurnToTheWatchdogOnceTheSwitcherHasSwitched()
        {
            var remoteLogger = new RecordingLogger();
            _watchdog.Publish<ILogger>(remoteLogger);
            _watchdog.Publish<IAntispamTransportProcessor>(new RemoteScanner());
            var container = new AntispamInterceptorContainer(_liteContainer, _eagerObjects);
            var request = new AntispamTransportProcessorRequest(Guid.NewGuid(), new AntispamTransportMessageProperties());

            // Before the switch the processor is expected to answer with a Failed result without
            // reaching the published scanner. The verbose line written next must never reach the
            // remote logger, which the last assertion checks.
            Assert.Equal(MelnotecResult.Failed, container.MessageProcessor().Process(request).ProcessResult.MelnotecResult);
            container.ComponentLogger().WriteVerbose("before the switch");

            // Starts the eager objects. The switch is not expected at once, so the loop re-sends
            // the request every 10 ms and fails after 10 seconds. It ends when the very result
            // object of the remote scanner comes back.
            _eagerObjects.InitializeAll();
            var waited = Stopwatch.StartNew();
            while (container.MessageProcessor().Process(request).ProcessResult != RemoteScanner.Result)
            {
                Assert.True(waited.Elapsed < TimeSpan.FromSeconds(10), "the switcher did not switch");
                System.Threading.Thread.Sleep(10);
            }

            container.ComponentLogger().WriteVerbose("after the switch");

            // The container's component logger is expected to write under category
            // "AntispamTransportAgent" with the registry's verbose id. The expected entry has the
            // form severity|category|id|message.
            int eventId = _events.Resolve("AntispamTransportAgent", CommonLogEventType.Verbose).EventId;
            Assert.Equal("Verbose|AntispamTransportAgent|" + eventId + "|after the switch", remoteLogger.Entries.Last());
            // Shows that the line written before the switch was neither delivered nor replayed
            // later.
            Assert.DoesNotContain(remoteLogger.Entries, entry => entry.EndsWith("before the switch"));
        }

        [Fact]
        public void ServerInfoHeaderNamesThisMachineUnlessSkipping()
        {
            // The message starts with one header. After the setter runs, the server info header is
            // expected at index 0 and the original header after it, so the length becomes 2.
            var message = new AntispamTransportMessageProperties { NewHeaders = new[] { new Common.Emailing.MessageHeader("X-Spam", "yes") } };
            var skipping = new LiteContainer();
            // With "_skipServerInfoHeader" overridden to true, the setter is expected to leave the
            // message's headers empty.
            skipping.Override("_skipServerInfoHeader", () => true);
            var skipped = new AntispamTransportMessageProperties();

            new AntispamInterceptorContainer(_liteContainer, _eagerObjects).ServerInfoHeaderSetter().SetServerInfoHeader(message);
            new AntispamInterceptorContainer(skipping, _eagerObjects).ServerInfoHeaderSetter().SetServerInfoHeader(skipped);

            Assert.Equal("X-KSE-ServerInfo: " + HostAndDomainEnvironment.FullMachineName, message.NewHeaders[0].ToString());
            Assert.Equal(2, message.NewHeaders.Length);
            Assert.Empty(skipped.NewHeaders);
        }

        [Fact]
        public void HandlerAndDelayCounterAreBuiltForTheInterceptor()
        {
            var container = new AntispamInterceptorContainer(_liteContainer, _eagerObjects);

            // The counter is read back as an AverageTimeSpentCounter, so its category and counter
            // names can be compared below.
            var counter = Assert.IsType<AverageTimeSpentCounter>(container.DelayCounter());

            Assert.IsType<MessageProcessingResultHandler>(container.MessageHandler());
            Assert.Equal(new[] { "Antispam Transport Agent", "Average message processing time" }, new[] { counter.CategoryName, counter.CounterName });
        }

        [Fact]
        public void EventRegistryResolvesTheMailboxAgentsOwnAndEachSubsystemsCommonEvents()
        {
            // These five mailbox event types are expected to map, in order, to ids 51903 to 51907.
            // Only the error entry has a target. Describe joins the targets with commas, which
            // gives an empty string when there are none.
            var mailboxEvents = new[]
            {
                MailboxScannerLogEventType.HandledMessage, MailboxScannerLogEventType.ExecutionError,
                MailboxScannerLogEventType.ScannerInitialization, MailboxScannerLogEventType.ScannerTermination,
                MailboxScannerLogEventType.MessageWasSkippedBecauseItsPropertiesWereUnavailable
            };
            string[] subsystems = { "AntispamTransportAgent", "AntivirusTransportAgent", "AntivirusMailboxAgent", "Configuration", "Kernel" };

            Assert.Equal(
                new[] { "51903 Info ", "51904 Error eventLog", "51905 Warning ", "51906 Warning ", "51907 Warning " },
                mailboxEvents.Select(eventType => Describe(_events.Resolve("AntivirusMailboxAgent", eventType))));
            var common = subsystems.SelectMany(subsystem => new[]
            {
                _events.Resolve(subsystem, CommonLogEventType.Verbose), _events.Resolve(subsystem, CommonLogEventType.Exception)
            }).ToArray();
            // Five subsystems with two events each give 10 entries. All 10 ids are expected to
            // differ, so no two subsystems share an id for the same common event.
            Assert.Equal(10, common.Select(settings => settings.EventId).Distinct().Count());
            // A Verbose event is expected to carry Verbose severity, and the Exception event Error
            // severity.
            Assert.All(common, settings => Assert.Equal(
                settings.EventType.Equals(CommonLogEventType.Verbose) ? EventSeverity.Verbose : EventSeverity.Error, settings.Severity));
            // An unknown subsystem, or an event type that is not registered for a known subsystem,
            // is expected to make Resolve throw KeyNotFoundException.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => _events.Resolve("Mailbox", CommonLogEventType.Verbose));
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => _events.Resolve("Kernel", MailboxScannerLogEventType.HandledMessage));
        }

        [Fact]
        public void DataFolderPathComesFromTheSettingsKeyAndIsRequired()
        {
            // A fresh folder under the temp path, so the registry helper starts with no keys.
            // RootFolderPath is static and is changed for the whole process. The assembly
            // attribute that stops tests from running in parallel keeps this from meeting other
            // tests.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string key = Path.Combine(root, "HKLM32", "SOFTWARE", "Daldario Lab", "Daldario Security for Microsoft Exchange Server");
            RegistryHelper.RootFolderPath = root;
            var provider = new InterceptorDataPathProvider();
            try
            {
                // Three refused cases in turn: the key folder is missing, then the key has no
                // DataFolderPath value, then the value is empty. Each case is expected to throw
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => provider.GetDataFolderPath());
                Directory.CreateDirectory(key);
                Assert.Throws<InvalidOperationException>(() => provider.GetDataFolderPath());
                File.WriteAllText(Path.Combine(key, "DataFolderPath"), string.Empty);
                Assert.Throws<InvalidOperationException>(() => provider.GetDataFolderPath());

                File.WriteAllText(Path.Combine(key, "DataFolderPath"), "/var/lib/interceptor");

                Assert.Equal("/var/lib/interceptor", provider.GetDataFolderPath());
            }
            finally
            {
                // Removes the whole temporary tree even when an assertion fails. RootFolderPath
                // itself is left pointing at the deleted folder.
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Formats an entry as "id severity targets", the form used by the expected strings above.
        /// </summary>
        private static string Describe(LogEventSettings settings)
        {
            return settings.EventId + " " + settings.Severity + " " + string.Join(",", settings.Targets);
        }
    }
}
