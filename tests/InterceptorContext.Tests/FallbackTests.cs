/*
 * Tests the fallback processors and the fallback logger. Each gets the shared
 * OnDemandFallbackManager, a factory that asks the watchdog for a proxy, an emergency service
 * built to pass messages, and a component logger that records exceptions. Before SwitchToRealMode
 * the emergency side answers and the remote scanner is never called. After it, the remote scanner
 * answers. Remoting failures go to the emergency side and are logged once; any other exception
 * reaches the caller. The clock is moved by hand to show the three-minute wait after a failure.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Common.Logging;
using Common.Services;
using Enterprise.Common.Logging;
using Enterprise.Common.Melnotec;
using Enterprise.Common.Remoting;
using Enterprise.Common.Scheduling;
using Enterprise.Common.Services;
using InterceptorContext.FallbackServices;
using InterceptorContext.MessageProperties;
using Xunit;

namespace InterceptorContext.Tests
{
    /// <summary>
    /// The parts joined as InterceptorContainerBase joins them: an OnDemandFallbackManager over a
    /// FallbackManager, the remote side behind WatchdogServiceProvider's proxies.
    /// </summary>
    public class FallbackTests
    {
        /// <summary>
        /// Tests move this clock by hand; only the advances from its start value matter.
        /// </summary>
        private readonly TestClock _clock = new TestClock { UtcNow = new DateTime(2026, 1, 1) };
        private readonly WatchdogServiceProvider _watchdog = new WatchdogServiceProvider();
        /// <summary>
        /// One scanner is shared within a test, so Calls counts every remote call made in that
        /// test.
        /// </summary>
        private readonly RemoteScanner _remote = new RemoteScanner();
        private readonly List<Exception> _emergencyLog = new List<Exception>();
        private readonly OnDemandFallbackManager _manager;

        public FallbackTests()
        {
            // Reconnect lag of three minutes; the lag test advances the clock by 2 and then 1
            // minute against it.
            _manager = new OnDemandFallbackManager(new FallbackManager(TimeSpan.FromMinutes(3), _clock));
        }

        [Fact]
        public void AntispamProcessorAnswersFromTheRemoteScannerInRealMode()
        {
            _watchdog.Publish<IAntispamTransportProcessor>(_remote);
            _manager.SwitchToRealMode();

            // Assert.Same shows the remote scanner's own result object reaches the caller through
            // the proxy unchanged.
            Assert.Same(RemoteScanner.Result, CreateAntispamProcessor().Process(AntispamRequest()).ProcessResult);
        }

        [Fact]
        public void AntivirusProcessorAnswersFromTheRemoteScannerInRealMode()
        {
            _watchdog.Publish<IAntivirusTransportProcessor>(_remote);
            _manager.SwitchToRealMode();
            var processor = new AntivirusTransportFallbackProcessor(Arguments<IAntivirusTransportProcessor>(new EmergencyProcessor()));

            var request = new AntivirusTransportProcessorRequest(Guid.NewGuid(), new AntivirusTransportMessageProperties());

            Assert.Same(RemoteScanner.Result, processor.Process(request).ProcessResult);
        }

        [Fact]
        public void VsapiProcessorAnswersFromTheRemoteScannerInRealMode()
        {
            _watchdog.Publish<IAntivirusVsapiProcessor>(_remote);
            _manager.SwitchToRealMode();
            var processor = new AntivirusVsapiFallbackProcessor(Arguments<IAntivirusVsapiProcessor>(new EmergencyProcessor()));

            // The VSAPI request takes plain MessageProperties rather than a transport property
            // set.
            var request = new AntivirusVsapiProcessorRequest(Guid.NewGuid(), new MessageProperties.MessageProperties());

            Assert.Same(RemoteScanner.Result, processor.Process(request).ProcessResult);
        }

        [Fact]
        public void BeforeTheSwitchTheRemoteScannerIsNotCalled()
        {
            _watchdog.Publish<IAntispamTransportProcessor>(_remote);

            ProcessResult result = CreateAntispamProcessor().Process(AntispamRequest()).ProcessResult;

            // Not switched, so the emergency processor answers Failed and the published scanner's
            // call count stays 0.
            Assert.Equal(MelnotecResult.Failed, result.MelnotecResult);
            Assert.Equal(0, _remote.Calls);
        }

        [Theory]
        [InlineData(null)]
        [InlineData(typeof(RemoteCallHandlingStoppedException))]
        [InlineData(typeof(TimeoutException))]
        public void RemotingFailureIsAnsweredByTheEmergencyProcessorAndLogged(Type failure)
        {
            // With null, nothing is published. The proxy then throws EndpointNotFoundException,
            // which is the type expected in the log.
            if (failure != null)
            {
                // Both exception types have parameterless constructors, which Activator needs
                // here.
                _remote.Failure = (Exception)Activator.CreateInstance(failure);
                _watchdog.Publish<IAntispamTransportProcessor>(_remote);
            }

            _manager.SwitchToRealMode();

            ProcessResult result = CreateAntispamProcessor().Process(AntispamRequest()).ProcessResult;

            Assert.Equal(MelnotecResult.Failed, result.MelnotecResult);
            // Exactly one logged exception of the expected type; the answer itself comes from the
            // emergency processor.
            Assert.IsType(failure ?? typeof(EndpointNotFoundException), Assert.Single(_emergencyLog));
        }

        [Fact]
        public void OtherFailureReachesTheCaller()
        {
            _remote.Failure = new InvalidOperationException("scanner bug");
            _watchdog.Publish<IAntispamTransportProcessor>(_remote);
            _manager.SwitchToRealMode();

            // The proxy rethrows the scanner's inner exception through ExceptionDispatchInfo, so
            // the very same InvalidOperationException instance reaches the caller. Nothing is
            // logged, because it is not treated as a remoting failure.
            Assert.Same(_remote.Failure, Assert.Throws<InvalidOperationException>(() => CreateAntispamProcessor().Process(AntispamRequest())));
            Assert.Empty(_emergencyLog);
        }

        [Fact]
        public void AfterAFailureTheRemoteScannerWaitsForTheReconnectLag()
        {
            _remote.Failure = new TimeoutException();
            _watchdog.Publish<IAntispamTransportProcessor>(_remote);
            _manager.SwitchToRealMode();
            AntispamTransportFallbackProcessor processor = CreateAntispamProcessor();
            // The timeout sends this call to the emergency side and counts as remote call 1. The
            // failure is then cleared so later calls could succeed.
            processor.Process(AntispamRequest());
            _remote.Failure = null;

            // Two minutes is under the three-minute lag. The emergency side answers without
            // calling remote, so Calls stays 1.
            _clock.UtcNow += TimeSpan.FromMinutes(2);
            Assert.Equal(MelnotecResult.Failed, processor.Process(AntispamRequest()).ProcessResult.MelnotecResult);
            Assert.Equal(1, _remote.Calls);

            // Three minutes in total reaches the lag. Both calls go remote, bringing Calls to 3,
            // which shows the manager stays in real mode after one success.
            _clock.UtcNow += TimeSpan.FromMinutes(1);
            Assert.Same(RemoteScanner.Result, processor.Process(AntispamRequest()).ProcessResult);
            Assert.Same(RemoteScanner.Result, processor.Process(AntispamRequest()).ProcessResult);
            Assert.Equal(3, _remote.Calls);
        }

        [Fact]
        public void FallbackLoggerDiscardsUntilRealModeThenWritesRemotely()
        {
            var remoteLogger = new RecordingLogger();
            _watchdog.Publish<ILogger>(remoteLogger);
            // The remote factory wraps the watchdog's logger proxy in StringNormalizingLogger. The
            // emergency logger is a NullDisposableLogger, so "lost" is expected to vanish rather
            // than be delivered after the switch.
            var logger = new FallbackLogger(new FallbackServiceArguments<ILogger>(
                _manager,
                () => new StringNormalizingLogger(_watchdog.GetService<ILogger>()),
                new NullDisposableLogger(),
                new EmptyComponentLogger()));

            logger.Write("lost", EventSeverity.Info, "Kernel", 1);
            _manager.SwitchToRealMode();
            logger.Write("kept", EventSeverity.Info, "Kernel", 1);

            Assert.Equal(new[] { "Info|Kernel|1|kept" }, remoteLogger.Entries);
        }

        private static AntispamTransportProcessorRequest AntispamRequest()
        {
            return new AntispamTransportProcessorRequest(Guid.NewGuid(), new AntispamTransportMessageProperties());
        }

        private AntispamTransportFallbackProcessor CreateAntispamProcessor()
        {
            return new AntispamTransportFallbackProcessor(Arguments<IAntispamTransportProcessor>(new EmergencyProcessor()));
        }

        /// <summary>
        /// The factory asks the watchdog for a new proxy each time it runs. Publishing after this
        /// call is still seen, because the proxy looks the service up at each call.
        /// </summary>
        private FallbackServiceArguments<TService> Arguments<TService>(TService emergencyService)
        {
            return new FallbackServiceArguments<TService>(
                _manager,
                () => _watchdog.GetService<TService>(),
                emergencyService,
                new RecordingComponentLogger(_emergencyLog));
        }

        private sealed class TestClock : ICurrentTimeProvider
        {
            public DateTime UtcNow { get; set; }
        }

        /// <summary>
        /// Keeps only exceptions, in the list the tests assert on; verbose lines are dropped.
        /// </summary>
        private sealed class RecordingComponentLogger : IComponentLogger
        {
            private readonly List<Exception> _exceptions;

            public RecordingComponentLogger(List<Exception> exceptions)
            {
                _exceptions = exceptions;
            }

            public void WriteVerbose(string message)
            {
            }

            public void WriteException(Exception exception)
            {
                _exceptions.Add(exception);
            }
        }

        /// <summary>
        /// One emergency processor serves all three contracts, built with FilterAction.Pass. Each
        /// result wraps the base class's answer and carries no changed property set.
        /// </summary>
        private sealed class EmergencyProcessor :
            EmergencyMessageProcessor<IMessage>, IAntispamTransportProcessor, IAntivirusTransportProcessor, IAntivirusVsapiProcessor
        {
            public EmergencyProcessor()
                : base(FilterAction.Pass)
            {
            }

            public AntispamTransportProcessorResult Process(AntispamTransportProcessorRequest processorRequest)
            {
                return new AntispamTransportProcessorResult(
                    Process(new MessageContext<IMessage>(processorRequest.ContentId, processorRequest.PropertySet)), null);
            }

            public AntivirusTransportProcessorResult Process(AntivirusTransportProcessorRequest processorRequest)
            {
                return new AntivirusTransportProcessorResult(
                    Process(new MessageContext<IMessage>(processorRequest.ContentId, processorRequest.PropertySet)), null);
            }

            public AntivirusVsapiProcessorResult Process(AntivirusVsapiProcessorRequest processorRequest)
            {
                return new AntivirusVsapiProcessorResult(
                    Process(new MessageContext<IMessage>(processorRequest.ContentId, processorRequest.PropertySet)), null);
            }
        }
    }
}
