// Stand-in for the maker's framework library: what an interceptor has before the watchdog is reached.
using System;

using Enterprise.Common.LiteContainer;
using Enterprise.Common.Logging;
using Enterprise.Common.Scheduling;

namespace Common.Containers
{
    public class StartupContainer
    {
        public StartupContainer(ILiteContainerContentManager container)
        {
            StartupEnvironmentLogger = container.RegisterSingleton<IComponentLogger>(() => new StandardErrorLogger());
            JobExecuter = container.RegisterSingleton<IJobExecuter>(() => new JobExecuter(StartupEnvironmentLogger()));
        }

        public Func<IJobExecuter> JobExecuter { get; private set; }

        /// <summary>
        /// Writes each entry as a line to standard error.
        /// </summary>
        public Func<IComponentLogger> StartupEnvironmentLogger { get; private set; }

        private sealed class StandardErrorLogger : IComponentLogger
        {
            public void WriteVerbose(string message)
            {
                Console.Error.WriteLine(message);
            }

            public void WriteException(Exception exception)
            {
                Console.Error.WriteLine(exception);
            }
        }
    }
}
