// Stand-in for the maker's framework library: objects of the message content store.
using System;
using System.IO;

namespace Enterprise.ObjectStore
{
    public interface IStoreObjectReference
    {
    }

    public interface IStoreObject
    {
        Guid Id { get; }

        long Size { get; }

        IStoreObjectReference GetNewReference();

        Stream Stream { get; }
    }
}
