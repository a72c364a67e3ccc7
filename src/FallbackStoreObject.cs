using System;
using System.IO;

using Enterprise.Common;
using Enterprise.ObjectStore;

namespace InterceptorContext
{
    /// <summary>
    /// A write-only placeholder stream with the all-F Id. Writes advance only the length and
    /// position counters; no bytes are kept, and reading throws.
    /// </summary>
    public sealed class FallbackStoreObject : Stream, IStoreObject
    {
        /// <summary>
        /// This is a public mutable static field, so any caller can reassign the shared Id.
        /// </summary>
        public static Guid Id = new Guid("FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF");

        private long _length = 0;
        private long _currentPosition = 0;

        public override void Flush()
        {
            throw new NotImplementedException();
        }

        Guid IStoreObject.Id
        {
            get { return Id; }
        }

        long IStoreObject.Size
        {
            get { throw new NotImplementedException(); }
        }

        public IStoreObjectReference GetNewReference()
        {
            throw new NotImplementedException();
        }

        public Stream Stream
        {
            get { return this; }
        }
        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotImplementedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // The position must lie in 0.._length before a write, or the guard throws.
            Guard.ArgumentInRange(_currentPosition, "Current position is invalid", 0, _length);

            // Length grows by count at every write, whatever the current position. For example,
            // writing 10 bytes at position 0 and then 5 bytes gives a length of 15.
            _length += count;

            UpdateCurrentPosition(count, SeekOrigin.Current);
        }

        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override long Length
        {
            get { return _length; }
        }

        /// <summary>
        /// Position is a separate auto-property and is not tied to _currentPosition, which Seek and
        /// Write use.
        /// </summary>
        public override long Position { get; set; }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return UpdateCurrentPosition(offset, origin);
        }

        private long UpdateCurrentPosition(long offset, SeekOrigin seekOrigin)
        {
            long requestedAbsoluteOffset;
            switch (seekOrigin)
            {
                case SeekOrigin.Begin:
                    requestedAbsoluteOffset = offset;
                    break;

                case SeekOrigin.End:
                    // For End, a positive offset moves backward from the end. For example, with a
                    // length of 100, an offset of 10 gives 90.
                    requestedAbsoluteOffset = _length - offset;
                    break;

                case SeekOrigin.Current:
                    requestedAbsoluteOffset = _currentPosition + offset;
                    break;

                default:
                    throw new InvalidEnumValueException(seekOrigin);
            }

            // Seeking outside 0..length throws, so the stream cannot be extended by seeking.
            Guard.CheckTrue(requestedAbsoluteOffset >= 0 && requestedAbsoluteOffset <= _length, "offset");
            _currentPosition = requestedAbsoluteOffset;
            return requestedAbsoluteOffset;
        }
    }
}
