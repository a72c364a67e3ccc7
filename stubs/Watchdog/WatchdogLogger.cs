// Stand-in for the watchdog service's remote logger: each entry is one line on standard output.
using System;

using Enterprise.Common.Logging;

namespace Watchdog
{
    public class WatchdogLogger : ILogger
    {
        public void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            Console.WriteLine("{0} {1} {2} {3}", eventType, category, eventId, message);
        }
    }
}
