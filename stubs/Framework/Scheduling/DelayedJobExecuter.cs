// Stand-in for the maker's framework library: periodic jobs on a timer thread.
using System;
using System.Threading;

using Enterprise.Common.Threading;

namespace Enterprise.Common.Threading
{
    public interface ICancelableDelayedJob
    {
        void Cancel();
    }

    public interface IDelayedJobExecuter
    {
        ICancelableDelayedJob StartPeriodicJobNow(TimeSpan period, Action job);
    }
}

namespace Enterprise.Common.Scheduling
{
    public class DelayedJobExecuter : IDelayedJobExecuter
    {
        private readonly IJobExecuter _jobExecuter;

        public DelayedJobExecuter(IJobExecuter jobExecuter)
        {
            _jobExecuter = jobExecuter;
        }

        /// <summary>
        /// The first run starts at once on a timer thread, never on the caller's, then one every
        /// period until the job is cancelled.
        /// </summary>
        public ICancelableDelayedJob StartPeriodicJobNow(TimeSpan period, Action job)
        {
            return new TimerJob(new Timer(state => _jobExecuter.Execute(job), null, TimeSpan.Zero, period));
        }

        private sealed class TimerJob : ICancelableDelayedJob
        {
            private readonly Timer _timer;

            public TimerJob(Timer timer)
            {
                _timer = timer;
            }

            public void Cancel()
            {
                _timer.Dispose();
            }
        }
    }

    public interface ICurrentTimeProvider
    {
        DateTime UtcNow { get; }
    }

    public class CurrentTimeProvider : ICurrentTimeProvider
    {
        public DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
