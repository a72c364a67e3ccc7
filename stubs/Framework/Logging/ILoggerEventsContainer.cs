// Stand-in for the maker's framework library: what a logger events container hands to the other containers.
using System;

using Enterprise.Logging.ComponentLogging;

namespace Common.Containers
{
    public interface ILoggerEventsContainer
    {
        Func<EventRegistry> LoggerEventRegistry { get; }

        Func<CategoryCodeLookuper> LoggerCategoryCodesLookuper { get; }
    }
}
