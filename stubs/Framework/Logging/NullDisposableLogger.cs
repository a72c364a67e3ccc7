// Stand-in for the maker's framework library: a logger that discards every entry.
using System;

using Enterprise.Common.Logging;

namespace Common.Logging
{
    public class NullDisposableLogger : ILogger, IDisposable
    {
        public void Write(string message, EventSeverity eventType, string category, int eventId)
        {
        }

        public void Dispose()
        {
        }
    }
}
