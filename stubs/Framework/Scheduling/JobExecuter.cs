// Stand-in for the maker's framework library: running a job and logging what it throws.
using System;

using Enterprise.Common.Logging;

namespace Enterprise.Common.Scheduling
{
    public interface IJobExecuter
    {
        void Execute(Action job);
    }

    public class JobExecuter : IJobExecuter
    {
        private readonly IComponentLogger _logger;

        public JobExecuter(IComponentLogger logger)
        {
            _logger = logger;
        }

        public void Execute(Action job)
        {
            try
            {
                job();
            }
            catch (Exception exception)
            {
                _logger.WriteException(exception);
            }
        }
    }
}
