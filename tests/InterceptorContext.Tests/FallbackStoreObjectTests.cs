/*
 * Tests FallbackStoreObject as a stream that can only be written. Writing over bytes already there
 * keeps the length, and writing past the end extends it. Seek and Position move the write
 * position, but only within zero to Length. Read, and any move outside that range, are refused.
 */
using System;
using System.IO;

using Xunit;

namespace InterceptorContext.Tests
{
    public class FallbackStoreObjectTests
    {
        [Fact]
        public void WritingOverKeepsTheLengthAndWritingPastTheEndExtendsIt()
        {
            var stream = new FallbackStoreObject();
            stream.Write(new byte[10], 0, 10);
            stream.Seek(0, SeekOrigin.Begin);

            // Five bytes written from position 0 over ten existing bytes leave Length at 10 and
            // Position at 5. The next ten bytes run from 5 to 15, so Length grows to 15.
            stream.Write(new byte[5], 0, 5);

            Assert.Equal(10, stream.Length);
            Assert.Equal(5, stream.Position);

            stream.Write(new byte[10], 0, 10);

            Assert.Equal(15, stream.Length);
            Assert.Equal(15, stream.Position);
        }

        [Fact]
        public void AWriterOverTheStreamFlushesItsWritesIntoTheLength()
        {
            var stream = new FallbackStoreObject();

            using (var writer = new StreamWriter(stream, leaveOpen: true))
            {
                // Disposing the writer flushes "hello" into the stream as five bytes; leaveOpen
                // keeps the stream usable for the check.
                writer.Write("hello");
            }

            Assert.Equal(5, stream.Length);
        }

        [Fact]
        public void SeekAndPositionMoveThePositionThatWritesUse()
        {
            var stream = new FallbackStoreObject();
            stream.Write(new byte[100], 0, 100);

            Assert.Equal(100, stream.Position);
            // With Length 100, End minus 10 gives 90. Current plus 5 then gives 95.
            Assert.Equal(90, stream.Seek(-10, SeekOrigin.End));
            Assert.Equal(95, stream.Seek(5, SeekOrigin.Current));

            stream.Position = 20;

            Assert.Equal(20, stream.Seek(0, SeekOrigin.Current));
        }

        [Fact]
        public void ReadingAndMovingOutsideTheLengthAreRefused()
        {
            var stream = new FallbackStoreObject();
            stream.Write(new byte[100], 0, 100);

            Assert.Throws<NotImplementedException>(() => stream.Read(new byte[1], 0, 1));
            // End plus 10 would be 110, Begin minus 1 would be -1, and 101 is one past Length, so
            // all three are refused. The last assertion shows that a refused Position set leaves
            // the position at 100.
            Assert.Throws<ArgumentException>(() => stream.Seek(10, SeekOrigin.End));
            Assert.Throws<ArgumentException>(() => stream.Seek(-1, SeekOrigin.Begin));
            Assert.Throws<ArgumentException>(() => stream.Position = 101);
            Assert.Equal(100, stream.Position);
        }
    }
}
