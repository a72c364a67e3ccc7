/*
 * Write-only, seekable stream that doubles as a store object with a fixed id. Writes keep no
 * bytes; they only advance the position and grow the length, so the object tracks how much was
 * written. Read, SetLength, Size and GetNewReference throw NotImplementedException. Every position
 * change goes through UpdateCurrentPosition, which keeps the position between 0 and Length.
 */
using System;
using System.IO;

using Enterprise.Common;
using Enterprise.ObjectStore;

namespace InterceptorContext
{
    public sealed class FallbackStoreObject : Stream, IStoreObject
    {
        public static Guid Id = new Guid("FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF");

        /// <summary>
        /// Both counters start at 0, so a new instance has Length 0 and Position 0.
        /// </summary>
        private long _length = 0;
        private long _currentPosition = 0;

        public override void Flush()
        {
        }

        /// <summary>
        /// The explicit IStoreObject.Id reads the static field on every access.
        /// </summary>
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

        /// <summary>
        /// Returns the object itself, so writes made through Stream update the same length and
        /// position counters.
        /// </summary>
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

        /// <summary>
        /// The buffer and offset are never read; only count matters. Example: from length 0 at
        /// position 0, writing 10 gives length 10 and position 10. Seeking to 4 and then writing 3
        /// keeps length 10 and moves the position to 7.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            Guard.ArgumentInRange(_currentPosition, "Current position is invalid", 0, _length);

            // A write ends at the position plus its count; Length is the furthest end reached.
            _length = Math.Max(_length, _currentPosition + count);

            // For a non-negative count the new position is at most the new Length, so the range
            // check in UpdateCurrentPosition passes.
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

        public override long Position
        {
            get { return _currentPosition; }
            // Setting Position is an absolute seek and is range-checked the same way as Seek.
            set { UpdateCurrentPosition(value, SeekOrigin.Begin); }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return UpdateCurrentPosition(offset, origin);
        }

        /// <summary>
        /// Turns an offset relative to the origin into an absolute position, rejects anything
        /// outside 0..Length, then stores and returns it. Example: with Length 10 and position 4,
        /// Seek(-3, End) gives 7 and Seek(2, Current) gives 6, while Seek(1, End) gives 11 and
        /// fails.
        /// </summary>
        private long UpdateCurrentPosition(long offset, SeekOrigin seekOrigin)
        {
            long requestedAbsoluteOffset;
            switch (seekOrigin)
            {
                case SeekOrigin.Begin:
                    requestedAbsoluteOffset = offset;
                    break;

                case SeekOrigin.End:
                    requestedAbsoluteOffset = _length + offset;
                    break;

                case SeekOrigin.Current:
                    requestedAbsoluteOffset = _currentPosition + offset;
                    break;

                default:
                    throw new InvalidEnumValueException(seekOrigin);
            }

            // The position may equal Length, which is where the next write extends the length.
            Guard.CheckTrue(requestedAbsoluteOffset >= 0 && requestedAbsoluteOffset <= _length, "offset");
            _currentPosition = requestedAbsoluteOffset;
            return requestedAbsoluteOffset;
        }
    }
}
