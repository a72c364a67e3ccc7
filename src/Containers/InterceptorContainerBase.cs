/*
 * Assembles, in a lite container, the services an interceptor component needs: component logging,
 * a delay counter, a result handler, a message processor and remote logger with fallback, a
 * server-info header setter and a data-folder lookup. Each service is registered as a singleton
 * whose factory reads other registered accessors when it runs, not when it is registered. The
 * processor and the remote logger share one fallback manager, which is built from the reconnect
 * lag and the current time. Derived classes supply the counter category name, the emergency
 * processor and the wrapping of the processor.
 */
using System;
using System.Linq.Expressions;
using Common.Containers;
using Common.Emailing;
using Common.Services;
using Enterprise.Common;
using Enterprise.Common.Logging;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.LiteContainer.EagerInitialization;
using Enterprise.Common.PerformanceCounters;
using Enterprise.Common.Scheduling;
using Enterprise.Common.Services;
using Enterprise.Logging;
using Enterprise.Logging.ComponentLogging;
using InterceptorContext.FallbackServices;

namespace InterceptorContext.Containers
{
	/// <summary>
	///     Базовый контейнер для компонентов-перехватчиков.
	/// </summary>
	/// <typeparam name="TMessageProcessor">Тип процессора сообщений для клиента вотчдога - перехватчика.</typeparam>
	public abstract class InterceptorContainerBase<TMessageProcessor> : CommonWatchdogClientContainerBase
	{
	    #region Data

	    /// <summary>
	    /// Skip flag for the server-info header; overridable, with a default of false, and read
	    /// once, when the header setter singleton is built.
	    /// </summary>
	    private readonly Func<bool> _skipServerInfoHeader;

	    private readonly Func<ILogger> _interceptorRemoteLogger;

		private readonly Func<IComponentLogger> _componentLogger;

		private readonly Func<IStopwatchCounter> _delayCounter;

		private readonly Func<IMessageProcessingResultHandler> _messageHandler;

		private readonly Func<IComponentLogger> _objectStoreComponentLogger;

		/// <summary>
		/// Overridable, with a default of three minutes; it is read only when the fallback manager
		/// singleton is created.
		/// </summary>
		private readonly Func<TimeSpan> _reconnectAttemptLag;

		private readonly string _componentId;

		private readonly Func<InterceptorDataPathProvider> _dataPathProvider;

		#endregion

		#region Properties

		/// <summary>
		///     Возвращает провайдер объекта для записи работы компонента.
		/// </summary>
		public Func<IComponentLogger> ComponentLogger
		{
			get { return _componentLogger; }
		}

		/// <summary>
		///     Провайдер объекта обработки результата работы сервиса записи лога вотчдога.
		/// </summary>
		public Func<IMessageProcessingResultHandler> MessageHandler
		{
			get { return _messageHandler; }
		}

		/// <summary>
		///     Провайдер объекта, фиксирующего продолжительность обработки сообщения.
		/// </summary>
		public Func<IStopwatchCounter> DelayCounter
		{
			get { return _delayCounter; }
		}

		/// <summary>
		///     Возвращает процессор сообщений для клиента вотчдога - перехватчика.
		/// </summary>
        public Func<TMessageProcessor> MessageProcessor { get; private set; }

        /// <summary>
        /// Возвращает сеттер HTTP-заголовков с информацией о сервере, который обработал сообщение.
	    /// </summary>
        public Func<IServerInfoHeaderSetter> ServerInfoHeaderSetter { get; private set; }

        #endregion

        protected InterceptorContainerBase(
			ILiteContainer container,
			IEagerObjectsInitializer eagerObjectsInitializer,
			string componentId,
			PerformanceCounterDescriptor performanceCounterDescriptor,
			Func<ILiteContainer, ILoggerEventsContainer> createLoggerEventsContainer)
			: base(container, createLoggerEventsContainer, false)
		{
			_componentId = componentId;
			// Factories read fields at call time, so CreateComponentLogger can use
			// _interceptorRemoteLogger although that field is assigned further down. Invoking
			// these accessors inside the constructor before that assignment would find the field
			// null.
			_objectStoreComponentLogger = RegisterSingleton<IComponentLogger>(CreateObjectStoreComponentLogger);
			_componentLogger = RegisterSingleton<IComponentLogger>(CreateComponentLogger);
			// PerformanceCounterCategoryName is the derived class's Func, and it is invoked only
			// when the counter is first requested.
			_delayCounter = RegisterSingleton<IStopwatchCounter>(() => CreateDelayCounter(
				PerformanceCounterCategoryName(), performanceCounterDescriptor));
			_messageHandler = RegisterSingleton<IMessageProcessingResultHandler>(CreateMessageHandler);
			_reconnectAttemptLag = RegisterOverridableSingleton(() => _reconnectAttemptLag, () => TimeSpan.FromMinutes(3));

			Func<FallbackManager> fallbackManagerImplementation = RegisterSingleton(() => new FallbackManager(
                _reconnectAttemptLag(), CurrentTimeProvider()));
            // This single on-demand manager goes to both the message processor and the remote
            // logger below, so the two share one fallback state.
            Func<OnDemandFallbackManager> fallbackManager = RegisterSingleton(() => new OnDemandFallbackManager(fallbackManagerImplementation()));

            Func<DelayedJobExecuter> delayedJobExecuter = RegisterSingleton(() => new DelayedJobExecuter(StartupContainer.JobExecuter()));
            Func<FallbackSwitcher> fallbackSwitcher = RegisterSingleton(() => new FallbackSwitcher(
                    delayedJobExecuter(),
                    RemoteServiceProvider(),
                    LoggerEventRegistry(),
                    fallbackManager(),
                    ResourceProvider()));
            // Nothing here requests fallbackSwitcher, so handing it to the eager initializer is
            // what gets it created.
            eagerObjectsInitializer.Add(() => fallbackSwitcher());

		    // The emergency processor is invoked inside the MessageProcessor factory, so it is
		    // built along with it. directRemoteProcessor is passed as an accessor, so the remote
		    // lookup waits until the fallback arguments call it.
		    Func<TMessageProcessor> emergencyProcessor = RegisterSingleton(CreateEmergencyMessageProcessor);
            Func<TMessageProcessor> directRemoteProcessor = RegisterSingleton(() => RemoteServiceProvider().GetService<TMessageProcessor>());
		    MessageProcessor = RegisterSingleton(() => CreateFallbackingMessageProcessor(
                new FallbackServiceArguments<TMessageProcessor>(
                    fallbackManager(),
                    directRemoteProcessor,
		            emergencyProcessor(),
                    StartupContainer.StartupEnvironmentLogger())));

		    Func<ILogger> directRemoteLogger = RegisterSingleton(() => RemoteServiceProvider().GetService<ILogger>());
		    // Built the same way: the direct logger, wrapped in StringNormalizingLogger, is
		    // created only when the fallback calls the lambda. The fallback pair is a
		    // NullDisposableLogger and an EmptyComponentLogger, not the startup logger given to
		    // the processor.
		    _interceptorRemoteLogger = RegisterSingleton<ILogger>(() => new FallbackLogger(
                new FallbackServiceArguments<ILogger>(
                    fallbackManager(),
                    () => new StringNormalizingLogger(directRemoteLogger()),
                    new Common.Logging.NullDisposableLogger(),
                    new EmptyComponentLogger())));

            Func<string> serverFqdn = RegisterSingleton(() => HostAndDomainEnvironment.FullMachineName);
            Func<IServerInfoHeaderProvider> serverInfoHeaderProvider = RegisterSingleton<IServerInfoHeaderProvider>(() =>
                    new ServerInfoHeaderProvider(serverFqdn()));
            _skipServerInfoHeader = RegisterOverridableSingleton(() => _skipServerInfoHeader, () => false);
            // Gets the header provider and the value of the skip flag at creation time; with the
            // defaults it receives false.
            ServerInfoHeaderSetter = RegisterOverridableSingleton<IServerInfoHeaderSetter>(() => ServerInfoHeaderSetter, () =>
                new ServerInfoHeaderSetter(serverInfoHeaderProvider(), _skipServerInfoHeader()));

		    _dataPathProvider = RegisterSingleton(() => new InterceptorDataPathProvider());
		}

	    protected Func<ILogger> InterceptorLogger
	    {
		    get { return _interceptorRemoteLogger; }
	    }

	    #region Protected functions

	    /// <summary>
	    /// Object-store logging goes to an EmptyComponentLogger singleton.
	    /// </summary>
	    protected override Func<IComponentLogger> ObjectStoreComponentLogger
	    {
            get { return _objectStoreComponentLogger; }
	    }

        /// <summary>
        /// Reads the registry on every call and throws InvalidOperationException when no path is
        /// configured.
        /// </summary>
        protected override string GetDataFolderPath()
        {
            return _dataPathProvider().GetDataFolderPath();
        }

	    protected abstract Func<string> PerformanceCounterCategoryName { get; }

	    protected abstract TMessageProcessor CreateEmergencyMessageProcessor();

        protected abstract TMessageProcessor CreateFallbackingMessageProcessor(
            FallbackServiceArguments<TMessageProcessor> arguments);

	    private static IMessageProcessingResultHandler CreateMessageHandler()
	    {
            return new MessageProcessingResultHandler();
	    }

        private static IComponentLogger CreateObjectStoreComponentLogger()
        {
            return new EmptyComponentLogger();
        }

	    #endregion

	    #region Private functions

        /// <summary>
        /// Runs once, through the delay-counter singleton. The categories manager takes the
        /// component logger, so building the counter also builds the component logger and the
        /// remote logger behind it.
        /// </summary>
        private IStopwatchCounter CreateDelayCounter(string counterCategoryName, PerformanceCounterDescriptor descriptor)
		{
			var counterFactory = new PerformanceCounterFactory(
				counterCategoryName, new PerformanceCounterCategoriesManager(_componentLogger()), new TicksCountProvider());
			return counterFactory.CreateAverageTimeSpentCounter(descriptor);
		}

		private IComponentLogger CreateComponentLogger()
		{
			return new ComponentLogger(_interceptorRemoteLogger(), LoggerEventRegistry(), _componentId);
		}

		#endregion
	}
}
