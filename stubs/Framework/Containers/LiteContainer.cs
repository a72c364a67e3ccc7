// Stand-in for the maker's framework library: the lite container of lazily built singletons.
using System;
using System.Collections.Generic;

namespace Enterprise.Common.LiteContainer
{
    public interface ILiteContainerContentManager
    {
        /// <summary>
        /// The provider builds the value on its first call, once, and returns that value after.
        /// </summary>
        Func<T> RegisterSingleton<T>(Func<T> factory);
    }

    public interface ILiteContainer : ILiteContainerContentManager
    {
        bool TryGetOverride<T>(string name, out Func<T> factory);
    }

    public class LiteContainer : ILiteContainer
    {
        private readonly Dictionary<string, Delegate> _overrides = new Dictionary<string, Delegate>();

        public Func<T> RegisterSingleton<T>(Func<T> factory)
        {
            var value = new Lazy<T>(factory);
            return () => value.Value;
        }

        /// <summary>
        /// Replaces the overridable singleton of that member name; call it before the containers
        /// are built.
        /// </summary>
        public void Override<T>(string name, Func<T> factory)
        {
            _overrides[name] = factory;
        }

        public bool TryGetOverride<T>(string name, out Func<T> factory)
        {
            Delegate found;
            bool exists = _overrides.TryGetValue(name, out found);
            factory = (Func<T>)found;
            return exists;
        }
    }
}
