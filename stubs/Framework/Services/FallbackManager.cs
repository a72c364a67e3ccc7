// Stand-in for the maker's framework library: calls that fall back while the real side fails.
using System;
using System.ServiceModel;

using Enterprise.Common.Scheduling;

namespace Enterprise.Common.Services
{
    public interface IFallbackManager
    {
        /// <remarks>
        /// What the last argument means can't be told from its one caller, which passes false; it
        /// is kept and not used.
        /// </remarks>
        TResult InvokeSafely<TResult>(
            Func<TResult> invoke,
            Func<TResult> invokeFallback,
            Func<Exception, bool> isFallbackException,
            Action<Exception> onFallbackException,
            bool reserved);

        void SwitchToRealMode();
    }

    /// <summary>
    /// Starts in real mode. A fallback exception from the real side switches to fallback, where
    /// the fallback answers until the reconnect lag has passed; the next call then tries the real
    /// side again.
    /// </summary>
    public class FallbackManager : IFallbackManager
    {
        private readonly object _sync = new object();
        private readonly TimeSpan _reconnectAttemptLag;
        private readonly ICurrentTimeProvider _currentTimeProvider;
        private DateTime? _fallbackEnteredAt;

        public FallbackManager(TimeSpan reconnectAttemptLag, ICurrentTimeProvider currentTimeProvider)
        {
            _reconnectAttemptLag = reconnectAttemptLag;
            _currentTimeProvider = currentTimeProvider;
        }

        public TResult InvokeSafely<TResult>(
            Func<TResult> invoke,
            Func<TResult> invokeFallback,
            Func<Exception, bool> isFallbackException,
            Action<Exception> onFallbackException,
            bool reserved)
        {
            bool inFallback;
            lock (_sync)
            {
                inFallback = _fallbackEnteredAt.HasValue &&
                             _currentTimeProvider.UtcNow - _fallbackEnteredAt.Value < _reconnectAttemptLag;
            }

            if (inFallback)
            {
                return invokeFallback();
            }

            TResult result;
            try
            {
                result = invoke();
            }
            catch (Exception exception) when (isFallbackException(exception))
            {
                onFallbackException(exception);
                lock (_sync)
                {
                    _fallbackEnteredAt = _currentTimeProvider.UtcNow;
                }

                return invokeFallback();
            }

            SwitchToRealMode();
            return result;
        }

        public void SwitchToRealMode()
        {
            lock (_sync)
            {
                _fallbackEnteredAt = null;
            }
        }
    }

    /// <summary>
    /// Starts in fallback and stays there, without trying the real side, until SwitchToRealMode;
    /// from then on every call goes to the wrapped manager.
    /// </summary>
    public class OnDemandFallbackManager : IFallbackManager
    {
        private readonly FallbackManager _wrapped;
        private volatile bool _switchedToRealMode;

        public OnDemandFallbackManager(FallbackManager wrapped)
        {
            _wrapped = wrapped;
        }

        public TResult InvokeSafely<TResult>(
            Func<TResult> invoke,
            Func<TResult> invokeFallback,
            Func<Exception, bool> isFallbackException,
            Action<Exception> onFallbackException,
            bool reserved)
        {
            if (!_switchedToRealMode)
            {
                return invokeFallback();
            }

            return _wrapped.InvokeSafely(invoke, invokeFallback, isFallbackException, onFallbackException, reserved);
        }

        public void SwitchToRealMode()
        {
            _wrapped.SwitchToRealMode();
            _switchedToRealMode = true;
        }
    }

    public static class SwitchToFallbackExceptions
    {
        public static bool IsStandardSwitchToFallbackException(Exception exception)
        {
            return exception is CommunicationException || exception is TimeoutException;
        }
    }
}
