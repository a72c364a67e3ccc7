/*
 * Disposable handle to stored message content, with an id, a size and an Update method.
 */
using System;

namespace InterceptorContext
{
    public interface IStoredMessageContent : IDisposable
    {
        Guid Id { get; }
        long Size { get; }
        void Update();
    }
}
