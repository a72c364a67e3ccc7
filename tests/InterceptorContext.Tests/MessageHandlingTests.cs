/*
 * Tests for the handler that carries out a processing verdict and for the emergency fallback
 * processor. The fake message source and the fake stored content append to one shared list, so a
 * test can assert the exact order of content update, apply callback, block and delete. The
 * emergency test checks what the fallback answers without any scan.
 */
using System;
using System.Collections.Generic;

using Enterprise.Common;
using Enterprise.Common.Melnotec;
using InterceptorContext.MessageProperties;
using Xunit;

namespace InterceptorContext.Tests
{
    public class MessageHandlingTests
    {
        [Theory]
        [InlineData(FilterAction.Pass, "apply")]
        [InlineData(FilterAction.Block, "block")]
        [InlineData(FilterAction.Delete, "delete")]
        public void HandlerUpdatesTheContentFirstThenActsOnTheVerdict(FilterAction action, string expectedStep)
        {
            var steps = new List<string>();
            var result = new MessageProcessingResult<AntispamTransportMessageChangedPropertySet>(
                new AntispamTransportMessageChangedPropertySet { UpdateContent = true },
                new ProcessResult(MelnotecResult.AllClear, action));

            new MessageProcessingResultHandler().Handle(
                result,
                new AntispamTransportMessageProperties(),
                () => steps.Add("apply"),
                new RecordingMessageSource(steps),
                new RecordingContent(steps));

            Assert.Equal(new[] { "update", expectedStep }, steps);
        }

        [Fact]
        public void HandlerLeavesTheContentAloneWithoutUpdateAndRefusesAnUnknownAction()
        {
            var steps = new List<string>();
            var result = new MessageProcessingResult<AntispamTransportMessageChangedPropertySet>(
                new AntispamTransportMessageChangedPropertySet(),
                new ProcessResult(MelnotecResult.AllClear, (FilterAction)7));

            Assert.Throws<InvalidEnumValueException>(() => new MessageProcessingResultHandler().Handle(
                result,
                new AntispamTransportMessageProperties(),
                () => steps.Add("apply"),
                new RecordingMessageSource(steps),
                new RecordingContent(steps)));
            // The list stays empty, so without UpdateContent the content is not updated and no
            // step runs before the exception.
            Assert.Empty(steps);
        }

        [Fact]
        public void EmergencyProcessorFailsWithItsConfiguredActionAndRefusesNoContext()
        {
            var processor = new BlockingEmergencyProcessor();

            // The processor answers Failed together with the action that was passed to its base
            // constructor.
            ProcessResult result = processor.Process(new MessageContext<IAntispamTransportMessage>(
                Guid.NewGuid(), new AntispamTransportMessageProperties()));

            Assert.Equal(MelnotecResult.Failed, result.MelnotecResult);
            Assert.Equal(FilterAction.Block, result.Action);
            // A null context must throw ArgumentNullException naming the parameter "context".
            Assert.Equal("context", Assert.Throws<ArgumentNullException>(() => processor.Process(null)).ParamName);
        }

        private sealed class BlockingEmergencyProcessor : EmergencyMessageProcessor<IAntispamTransportMessage>
        {
            /// <summary>
            /// Fixes the emergency action to Block, so the test can check that this same action
            /// comes back in the result.
            /// </summary>
            public BlockingEmergencyProcessor()
                : base(FilterAction.Block)
            {
            }
        }

        /// <summary>
        /// Records Block and Delete calls into the shared list instead of acting on a real message.
        /// </summary>
        private sealed class RecordingMessageSource : IMessageSource
        {
            private readonly List<string> _steps;

            public RecordingMessageSource(List<string> steps)
            {
                _steps = steps;
            }

            public void Block()
            {
                _steps.Add("block");
            }

            public void Delete()
            {
                _steps.Add("delete");
            }
        }

        private sealed class RecordingContent : IStoredMessageContent
        {
            private readonly List<string> _steps;

            public RecordingContent(List<string> steps)
            {
                _steps = steps;
            }

            public Guid Id
            {
                // Id and Size are fixed, since these tests look only at the recorded steps.
                get { return Guid.Empty; }
            }

            public long Size
            {
                get { return 0; }
            }

            public void Update()
            {
                _steps.Add("update");
            }

            public void Dispose()
            {
            }
        }
    }
}
