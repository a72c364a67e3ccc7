// Stand-in for the maker's framework library: the base container of every watchdog client.
using System;
using System.Linq.Expressions;

using Common.Services;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Enterprise.Common.Scheduling;
using Enterprise.Common.Services;
using Enterprise.Logging.ComponentLogging;

namespace Common.Containers
{
    public abstract class CommonWatchdogClientContainerBase
    {
        private readonly ILiteContainer _container;

        /// <remarks>
        /// What the last argument means can't be told from its one caller; it is kept and not used.
        /// </remarks>
        protected CommonWatchdogClientContainerBase(
            ILiteContainer container,
            Func<ILiteContainer, ILoggerEventsContainer> createLoggerEventsContainer,
            bool reserved)
        {
            _container = container;
            StartupContainer = new StartupContainer(container);
            LoggerEventRegistry = createLoggerEventsContainer(container).LoggerEventRegistry;
            RemoteServiceProvider = RegisterOverridableSingleton<IProvider>(
                () => RemoteServiceProvider,
                () => new WatchdogServiceProvider());
            ResourceProvider = RegisterSingleton<IResourceProvider>(() => new ResourceProvider());
            CurrentTimeProvider = RegisterSingleton<ICurrentTimeProvider>(() => new CurrentTimeProvider());
        }

        protected StartupContainer StartupContainer { get; private set; }

        protected Func<EventRegistry> LoggerEventRegistry { get; private set; }

        /// <summary>
        /// Overridable as "RemoteServiceProvider"; by default a watchdog that serves nothing.
        /// </summary>
        protected Func<IProvider> RemoteServiceProvider { get; private set; }

        protected Func<IResourceProvider> ResourceProvider { get; private set; }

        protected Func<ICurrentTimeProvider> CurrentTimeProvider { get; private set; }

        protected abstract Func<IComponentLogger> ObjectStoreComponentLogger { get; }

        protected abstract string GetDataFolderPath();

        protected Func<T> RegisterSingleton<T>(Func<T> factory)
        {
            return _container.RegisterSingleton(factory);
        }

        /// <summary>
        /// The expression names the member, as () => _member does; an override that the lite
        /// container holds under that name wins over the default.
        /// </summary>
        protected Func<T> RegisterOverridableSingleton<T>(Expression<Func<Func<T>>> member, Func<T> defaultFactory)
        {
            Func<T> factory;
            if (!_container.TryGetOverride(((MemberExpression)member.Body).Member.Name, out factory))
            {
                factory = defaultFactory;
            }

            return RegisterSingleton(factory);
        }
    }
}
