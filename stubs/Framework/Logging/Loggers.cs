// Stand-in for the maker's framework library: the logger contracts.
using System;

namespace Enterprise.Common.Logging
{
    public enum EventSeverity
    {
        Verbose,
        Info,
        Warning,
        Error
    }

    public interface ILogger
    {
        void Write(string message, EventSeverity eventType, string category, int eventId);
    }

    public interface IComponentLogger
    {
        void WriteVerbose(string message);

        void WriteException(Exception exception);
    }

    /// <summary>
    /// Discards every entry.
    /// </summary>
    public class EmptyComponentLogger : IComponentLogger
    {
        public void WriteVerbose(string message)
        {
        }

        public void WriteException(Exception exception)
        {
        }
    }
}
