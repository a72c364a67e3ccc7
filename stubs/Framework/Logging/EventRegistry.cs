// Stand-in for the maker's framework library: the log events of each subsystem, by event type.
using System;
using System.Collections.Generic;

using Enterprise.Common.Logging;
using Enterprise.Logging.ComponentLogging;

namespace Enterprise.Logging
{
    public interface IEventIdResolverProvider
    {
        /// <summary>
        /// Throws KeyNotFoundException for an unknown subsystem or event.
        /// </summary>
        LogEventSettings Resolve(string subsystemName, Enum eventType);
    }
}

namespace Enterprise.Logging.ComponentLogging
{
    /// <summary>
    /// The two events that every subsystem has.
    /// </summary>
    public enum CommonLogEventType
    {
        Verbose,
        Exception
    }

    public class LogEventSettings
    {
        public LogEventSettings(Enum eventType, int eventId, EventSeverity severity, string[] targets)
        {
            EventType = eventType;
            EventId = eventId;
            Severity = severity;
            Targets = targets;
        }

        public Enum EventType { get; private set; }

        public int EventId { get; private set; }

        public EventSeverity Severity { get; private set; }

        public string[] Targets { get; private set; }
    }

    public class SubsystemEventRegistry
    {
        private readonly Dictionary<Enum, LogEventSettings> _events = new Dictionary<Enum, LogEventSettings>();

        /// <summary>
        /// Throws ArgumentException when an event type is given twice.
        /// </summary>
        public SubsystemEventRegistry(IEnumerable<LogEventSettings> events)
        {
            foreach (LogEventSettings settings in events)
            {
                _events.Add(settings.EventType, settings);
            }
        }

        public LogEventSettings Resolve(Enum eventType)
        {
            return _events[eventType];
        }
    }

    public class EventRegistry : IEventIdResolverProvider
    {
        private readonly Dictionary<string, SubsystemEventRegistry> _subsystems;

        public EventRegistry(Dictionary<string, SubsystemEventRegistry> subsystems)
        {
            _subsystems = subsystems;
        }

        public LogEventSettings Resolve(string subsystemName, Enum eventType)
        {
            return _subsystems[subsystemName].Resolve(eventType);
        }
    }

    /// <summary>
    /// Built from the event registry; nothing here reads it.
    /// </summary>
    public class CategoryCodeLookuper
    {
        public CategoryCodeLookuper(EventRegistry eventRegistry)
        {
        }
    }

    public static class LoggerEventsContainerUtils
    {
        public static LogEventSettings CreateLogEventSettings(
            Enum eventType,
            int eventId,
            EventSeverity severity,
            params string[] targets)
        {
            return new LogEventSettings(eventType, eventId, severity, targets);
        }

        public static SubsystemEventRegistry CreateSubsystemEventRegistry(
            IEnumerable<LogEventSettings> commonEvents,
            params LogEventSettings[] ownEvents)
        {
            var events = new List<LogEventSettings>(commonEvents);
            events.AddRange(ownEvents);
            return new SubsystemEventRegistry(events);
        }
    }
}
