/*
 * Runs the antispam interceptor end to end from the command line. Unless the first argument is
 * --watchdog-down, it publishes a logger and a scanner on a local watchdog provider. It then
 * points the lite container's RemoteServiceProvider at that provider, builds the container, and
 * runs its eager objects. For each subject it builds a message and a second instance from it,
 * stamps the server info header on that instance, scans it, and hands the result to the message
 * handler. The handler also gets a callback that applies the changes to the original, which is
 * printed with its new headers.
 */
using System;
using System.Linq;
using System.Threading;

using Common.Emailing;
using Common.Services;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.LiteContainer.EagerInitialization;
using Enterprise.Common.Logging;
using Enterprise.Common.Services;
using InterceptorContext.MessageProperties;
using Watchdog;

namespace InterceptorContext.Example
{
    /// <summary>
    /// Plays an antispam transport interceptor's part: each subject given becomes a message that is
    /// scanned through the watchdog, or through the emergency processor with --watchdog-down.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Only the first argument is checked for the flag, and anywhere else it counts as a
            // subject. For example, args "a", "--watchdog-down" give watchdogDown false and two
            // subjects.
            bool watchdogDown = args.FirstOrDefault() == "--watchdog-down";
            string[] subjects = args.Skip(watchdogDown ? 1 : 0).ToArray();
            // With no arguments, or with only the flag, nothing is scanned and the exit code is 1.
            if (subjects.Length == 0)
            {
                Console.WriteLine("Usage: dotnet run --project example -- [--watchdog-down] \"subject\" [\"subject\" ...]");
                return 1;
            }

            var watchdog = new WatchdogServiceProvider();
            // With --watchdog-down nothing is published, so the provider has neither a scanner nor
            // a logger to serve.
            if (!watchdogDown)
            {
                watchdog.Publish<ILogger>(new WatchdogLogger());
                watchdog.Publish<IAntispamTransportProcessor>(new WatchdogScanner());
            }

            var liteContainer = new LiteContainer();
            // The key matches the member name RemoteServiceProvider, so the container gets this
            // local watchdog instead of its default provider.
            liteContainer.Override<IProvider>("RemoteServiceProvider", () => watchdog);
            var eagerObjects = new EagerObjectsInitializer();
            var container = new AntispamInterceptorContainer(liteContainer, eagerObjects);
            // Must come after the container is built, because InitializeAll runs only the creators
            // added so far. Called earlier, it would build nothing.
            eagerObjects.InitializeAll();
            // The switcher's first check runs on a timer thread: give it a moment.
            Thread.Sleep(TimeSpan.FromSeconds(1));

            foreach (string subject in subjects)
            {
                var message = new AntispamTransportMessageProperties
                {
                    Subject = subject,
                    From = "sender@example.org",
                    AllRecipientEmailAddresses = "recipient@example.org"
                };
                // The header setter and the processor work on this second instance, not on message
                // itself.
                var snapshot = new AntispamTransportMessageProperties(message);
                container.ServerInfoHeaderSetter().SetServerInfoHeader(snapshot);

                // Each message gets a fresh content id.
                AntispamTransportProcessorResult result = container.MessageProcessor().Process(
                    new AntispamTransportProcessorRequest(Guid.NewGuid(), snapshot));
                // The example keeps no stored content: the scan asks for no content update.
                container.MessageHandler().Handle(
                    new MessageProcessingResult<AntispamTransportMessageChangedPropertySet>(result.ModifiedProperties, result.ProcessResult),
                    message,
                    () => result.ModifiedProperties.ApplyTo(message),
                    new ConsoleMessageSource(subject),
                    null);
                container.ComponentLogger().WriteVerbose(string.Format("'{0}': {1}", subject, result.ProcessResult));

                Console.WriteLine("'{0}': {1}", subject, result.ProcessResult);
                // The headers listed are read from the original message, not from the snapshot. A
                // header shows here only if the handler's callback applied the modified
                // properties.
                foreach (MessageHeader header in message.NewHeaders)
                {
                    Console.WriteLine("  {0}", header);
                }
            }

            // Returns 0 whatever the verdicts were.
            return 0;
        }

        /// <summary>
        /// Serves as the message source given to the handler. Block and Delete only print the
        /// subject with the action taken.
        /// </summary>
        private sealed class ConsoleMessageSource : IMessageSource
        {
            private readonly string _subject;

            public ConsoleMessageSource(string subject)
            {
                _subject = subject;
            }

            public void Block()
            {
                Console.WriteLine("'{0}': blocked", _subject);
            }

            public void Delete()
            {
                Console.WriteLine("'{0}': deleted", _subject);
            }
        }
    }
}
