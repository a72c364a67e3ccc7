// Stand-in for the maker's framework library: the WCF channels to the local watchdog service.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.ServiceModel;

using Enterprise.Common.Services;

namespace Common.Services
{
    /// <summary>
    /// Publish makes the watchdog serve a contract. GetService answers a proxy whose every call
    /// goes to the service published at the time of the call, and fails as a WCF channel does when
    /// nothing listens.
    /// </summary>
    public class WatchdogServiceProvider : IProvider
    {
        private readonly ConcurrentDictionary<Type, object> _services = new ConcurrentDictionary<Type, object>();

        public void Publish<T>(T service)
        {
            _services[typeof(T)] = service;
        }

        public T GetService<T>()
        {
            T proxy = DispatchProxy.Create<T, ChannelProxy>();
            ((ChannelProxy)(object)proxy).Connect(this, typeof(T));
            return proxy;
        }

        private class ChannelProxy : DispatchProxy
        {
            private WatchdogServiceProvider _provider;
            private Type _contract;

            internal void Connect(WatchdogServiceProvider provider, Type contract)
            {
                _provider = provider;
                _contract = contract;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                object service;
                if (!_provider._services.TryGetValue(_contract, out service))
                {
                    throw new EndpointNotFoundException(
                        string.Format("No endpoint of the watchdog service listens for {0}.", _contract.Name));
                }

                try
                {
                    return targetMethod.Invoke(service, args);
                }
                catch (TargetInvocationException exception)
                {
                    ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                    throw;
                }
            }
        }
    }
}
