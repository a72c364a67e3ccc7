// Stand-in for the maker's framework library: objects built at start-up rather than on first use.
using System;
using System.Collections.Generic;

namespace Enterprise.Common.LiteContainer.EagerInitialization
{
    public interface IEagerObjectsInitializer
    {
        void Add(Func<object> create);
    }

    public class EagerObjectsInitializer : IEagerObjectsInitializer
    {
        private readonly List<Func<object>> _creators = new List<Func<object>>();

        public void Add(Func<object> create)
        {
            _creators.Add(create);
        }

        /// <summary>
        /// Builds each object in the order added; call it once the containers are built.
        /// </summary>
        public void InitializeAll()
        {
            foreach (Func<object> create in _creators)
            {
                create();
            }
        }
    }
}
