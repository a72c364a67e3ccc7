/*
 * Tests for the helpers on antispam transport message properties: placing the server info header,
 * appending headers, splitting the recipient and accepted domain lists, reading and writing the
 * SCL, detecting internal origin and filtering the session client address. Each test builds a bare
 * properties object, calls one helper and compares the resulting strings or header texts in order.
 */
using Common.Emailing;
using InterceptorContext.MessageProperties;
using Xunit;

namespace InterceptorContext.Tests
{
    public class MessageExtensionsTests
    {
        private static readonly MessageHeader SpamHeader = new MessageHeader("X-Spam", "yes");

        [Fact]
        public void ServerInfoHeaderGoesFirstOnce()
        {
            var message = new AntispamTransportMessageProperties { NewHeaders = new[] { SpamHeader } };
            var setter = new ServerInfoHeaderSetter(new ServerInfoHeaderProvider("mx.example.org"), false);

            // The second call must find the header already in NewHeaders and add nothing. The
            // header must also go in front of the existing spam header rather than after it.
            setter.SetServerInfoHeader(message);
            setter.SetServerInfoHeader(message);

            Assert.Equal(new[] { "X-KSE-ServerInfo: mx.example.org", "X-Spam: yes" }, HeaderTexts(message.NewHeaders));
        }

        [Fact]
        public void ServerInfoHeaderIsNotAddedWhenTheOriginalHasItOrSkippingIsConfigured()
        {
            var provider = new ServerInfoHeaderProvider("mx.example.org");
            // The original carries the header with a lower-case name and an upper-case value. So
            // the check for an existing stamp by this server must ignore case in both the name and
            // the value.
            var relayed = new AntispamTransportMessageProperties
            {
                OriginalHeaders = new[] { new MessageHeader("x-kse-serverinfo", "MX.EXAMPLE.ORG") }
            };
            var skipped = new AntispamTransportMessageProperties();

            new ServerInfoHeaderSetter(provider, false).SetServerInfoHeader(relayed);
            // True as the second constructor argument switches the setter off, so this message
            // gets no header even though it has none.
            new ServerInfoHeaderSetter(provider, true).SetServerInfoHeader(skipped);

            Assert.Empty(relayed.NewHeaders);
            Assert.Empty(skipped.NewHeaders);
        }

        [Fact]
        public void ServerInfoHeaderOfAnotherServerDoesNotStopIt()
        {
            // Only a header naming this server counts as an existing stamp; one naming another
            // relay still lets this server add its own.
            var message = new AntispamTransportMessageProperties
            {
                OriginalHeaders = new[] { new MessageHeader("X-KSE-ServerInfo", "relay.example.org") }
            };

            new ServerInfoHeaderSetter(new ServerInfoHeaderProvider("mx.example.org"), false).SetServerInfoHeader(message);

            Assert.Equal(new[] { "X-KSE-ServerInfo: mx.example.org" }, HeaderTexts(message.NewHeaders));
        }

        [Fact]
        public void AddHeadersAppendsInOrder()
        {
            var message = new AntispamTransportMessageProperties { NewHeaders = new[] { SpamHeader } };

            message.AddHeaders(new MessageHeader("A", "1"), new MessageHeader("B", "2"));

            Assert.Equal(new[] { "X-Spam: yes", "A: 1", "B: 2" }, HeaderTexts(message.NewHeaders));
        }

        [Fact]
        public void RecipientsAreSplitAndANullListGivesNone()
        {
            // Semicolons and commas both separate recipients, surrounding spaces are trimmed, and
            // the empty item between the two commas is dropped.
            var message = new AntispamTransportMessageProperties { AllRecipientEmailAddresses = "a@example.org; b@example.org,,c@example.org" };

            Assert.Equal(new[] { "a@example.org", "b@example.org", "c@example.org" }, message.GetAllRecipientEmailAddresses());

            message.AllRecipientEmailAddresses = null;
            Assert.Empty(message.GetAllRecipientEmailAddresses());
        }

        /// <summary>
        /// Only a single digit or -1 is taken as written. A two-digit value, text or null all read
        /// as 0, so 0 is also what an unreadable value yields.
        /// </summary>
        [Theory]
        [InlineData("7", 7)]
        [InlineData("-1", -1)]
        [InlineData("10", 0)]
        [InlineData("x", 0)]
        [InlineData(null, 0)]
        public void SclIsReadAsOneDigitOrMinusOne(string scl, int expected)
        {
            Assert.Equal(expected, new AntispamTransportMessageProperties { Scl = scl }.GetScl());
        }

        [Fact]
        public void SclAndAcceptedDomainsAreWritten()
        {
            var message = new AntispamTransportMessageProperties();

            message.SetScl(-1);
            // The domains are joined with a bare semicolon, the same separator that
            // GetAcceptedDomains splits on below.
            message.SetAcceptedDomains(new[] { "a.com", "b.com" });

            Assert.Equal("-1", message.Scl);
            Assert.Equal("a.com;b.com", message.AcceptedDomains);
        }

        [Fact]
        public void AcceptedDomainsAreSplitWithoutEmptiesAndNullGivesNone()
        {
            var message = new AntispamTransportMessageProperties { AcceptedDomains = "a.com;;b.com" };

            Assert.Equal(new[] { "a.com", "b.com" }, message.GetAcceptedDomains());

            message.AcceptedDomains = null;
            Assert.Empty(message.GetAcceptedDomains());
        }

        /// <summary>
        /// The header name is matched regardless of case, and the value INTERNAL in capitals still
        /// counts. Anonymous, or the same value under another header, gives false.
        /// </summary>
        [Theory]
        [InlineData("x-ms-exchange-organization-authas", "INTERNAL", true)]
        [InlineData("X-MS-Exchange-Organization-AuthAs", "Anonymous", false)]
        [InlineData("X-Other", "Internal", false)]
        public void OriginIsInternalOnlyByTheAuthAsHeader(string name, string value, bool expected)
        {
            var message = new AntispamTransportMessageProperties { OriginalHeaders = new[] { new MessageHeader(name, value) } };

            Assert.Equal(expected, message.IsInternalOrigin());
        }

        /// <summary>
        /// An IPv6 address or unparsable text is replaced by the all-zero IPv4 address, so in these
        /// cases the caller still gets a dotted IPv4 string.
        /// </summary>
        [Theory]
        [InlineData("192.0.2.10", "192.0.2.10")]
        [InlineData("2001:db8::1", "0.0.0.0")]
        [InlineData("not an address", "0.0.0.0")]
        public void OnlyAnIPv4SessionClientAddressIsSafe(string address, string expected)
        {
            var message = new AntispamTransportMessageProperties { SessionClientAddress = address };

            Assert.Equal(expected, message.GetSafeSessionClientAddress());
        }

        /// <summary>
        /// Turns headers into their "Name: value" text, so a whole header list can be compared in
        /// order with one assertion.
        /// </summary>
        private static string[] HeaderTexts(MessageHeader[] headers)
        {
            return System.Array.ConvertAll(headers, header => header.ToString());
        }
    }
}
