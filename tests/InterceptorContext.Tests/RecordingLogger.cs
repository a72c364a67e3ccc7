using System.Collections.Generic;

using Enterprise.Common.Logging;

namespace InterceptorContext.Tests
{
    /// <summary>
    /// The watchdog's logger as the tests see it: each entry as "severity|category|id|message".
    /// </summary>
    public sealed class RecordingLogger : ILogger
    {
        public readonly List<string> Entries = new List<string>();

        public void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            lock (Entries)
            {
                Entries.Add(string.Format("{0}|{1}|{2}|{3}", eventType, category, eventId, message));
            }
        }
    }
}
