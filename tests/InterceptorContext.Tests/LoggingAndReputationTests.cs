/*
 * Unit tests for two small pieces. One is a logger wrapper that removes characters XML does not
 * allow before passing the entry on to the wrapped logger. The other is the set of three content
 * reputation result factories, each of which should fill only the fields its action uses.
 */
using System;

using Enterprise.Common.Logging;
using InterceptorContext.ContentReputation;
using Xunit;

namespace InterceptorContext.Tests
{
    public class LoggingAndReputationTests
    {
        [Fact]
        public void NormalizingLoggerDropsInvalidXmlCharacters()
        {
            var wrapped = new RecordingLogger();

            // The input mixes a control character and an unpaired high surrogate, which XML
            // forbids, with a tab and a properly paired surrogate, which it allows. Only the first
            // two should disappear, and severity, category and event id must reach the wrapped
            // logger unchanged.
            new StringNormalizingLogger(wrapped).Write("a\u0001b\uD800c\tok \U0001F600", EventSeverity.Warning, "Kernel", 51001);

            Assert.Equal(new[] { "Warning|Kernel|51001|abc\tok \U0001F600" }, wrapped.Entries);
        }

        [Fact]
        public void ReputationFactoriesFillOnlyTheirOwnFields()
        {
            var defer = MessageContentReputationAnalyzingResult.CreateToDeferMessage(TimeSpan.FromMinutes(5));
            var rescan = MessageContentReputationAnalyzingResult.CreateToRescanMessage("mail.example.org", "192.0.2.10");
            var skip = MessageContentReputationAnalyzingResult.CreateToSkipMessage();

            // Comparing object arrays checks all four fields in one assertion; a field the factory
            // does not use is expected as an empty string or a zero span, not null.
            Assert.Equal(
                new object[] { MessageContentReputationAction.Defer, TimeSpan.FromMinutes(5), string.Empty, string.Empty },
                new object[] { defer.Action, defer.DeferPeriod, defer.HeloDomain, defer.ClientAddress });
            Assert.Equal(
                new object[] { MessageContentReputationAction.Rescan, TimeSpan.Zero, "mail.example.org", "192.0.2.10" },
                new object[] { rescan.Action, rescan.DeferPeriod, rescan.HeloDomain, rescan.ClientAddress });
            Assert.Equal(
                new object[] { MessageContentReputationAction.Skip, TimeSpan.Zero, string.Empty, string.Empty },
                new object[] { skip.Action, skip.DeferPeriod, skip.HeloDomain, skip.ClientAddress });
        }
    }
}
