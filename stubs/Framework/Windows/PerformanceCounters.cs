// Stand-in for the maker's framework library over Windows performance counters: a plain stand-in, which counts nothing.
using Enterprise.Common.Logging;

namespace Enterprise.Common.PerformanceCounters
{
    public interface IStopwatchCounter
    {
    }

    public class PerformanceCounterDescriptor
    {
        public PerformanceCounterDescriptor(string counterName)
        {
            CounterName = counterName;
        }

        public string CounterName { get; private set; }
    }

    public class TicksCountProvider
    {
    }

    public class PerformanceCounterCategoriesManager
    {
        public PerformanceCounterCategoriesManager(IComponentLogger logger)
        {
        }
    }

    public class PerformanceCounterFactory
    {
        private readonly string _categoryName;

        public PerformanceCounterFactory(
            string categoryName,
            PerformanceCounterCategoriesManager categoriesManager,
            TicksCountProvider ticksCountProvider)
        {
            _categoryName = categoryName;
        }

        public IStopwatchCounter CreateAverageTimeSpentCounter(PerformanceCounterDescriptor descriptor)
        {
            return new AverageTimeSpentCounter(_categoryName, descriptor.CounterName);
        }
    }

    /// <summary>
    /// Holds its category and counter name.
    /// </summary>
    public class AverageTimeSpentCounter : IStopwatchCounter
    {
        public AverageTimeSpentCounter(string categoryName, string counterName)
        {
            CategoryName = categoryName;
            CounterName = counterName;
        }

        public string CategoryName { get; private set; }

        public string CounterName { get; private set; }
    }
}
