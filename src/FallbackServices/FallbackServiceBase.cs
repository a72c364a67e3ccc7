/*
 * Shared base for the fallback wrappers. Each call becomes two lambdas handed to the fallback
 * manager: one runs on a freshly resolved wrapped service, the other on the emergency service. The
 * manager also receives an exception filter and a logging callback.
 */
using System;

using Enterprise.Common.Logging;
using Enterprise.Common.Remoting;
using Enterprise.Common.Services;

namespace InterceptorContext.FallbackServices
{
    public class FallbackServiceBase<TService>
    {
        private readonly FallbackServiceArguments<TService> _arguments;

        public FallbackServiceBase(FallbackServiceArguments<TService> arguments)
        {
            _arguments = arguments;
        }

        protected TResult Invoke<TResult>(Func<TService, TResult> invoke)
        {
            return _arguments.FallbackManager.InvokeSafely(
                () => invoke(_arguments.GetWrappedService()),
                () => invoke(_arguments.EmergencyService),
                IsRemotingException,
                exception => _arguments.EmergencyLogger.WriteException(exception),
                false);
        }

        /// <summary>
        /// Adapts a void call to the generic overload by returning a dummy 0.
        /// </summary>
        protected void Invoke(Action<TService> invoke)
        {
            Invoke(service =>
                       {
                           invoke(service);
                           return 0;
                       });
        }

        /// <summary>
        /// Counts a stopped remote call handler, or any standard switch-to-fallback exception, as a
        /// remoting error.
        /// </summary>
        private static bool IsRemotingException(Exception exception)
        {
            return exception is RemoteCallHandlingStoppedException ||
                   SwitchToFallbackExceptions.IsStandardSwitchToFallbackException(exception);
        }
    }
}
