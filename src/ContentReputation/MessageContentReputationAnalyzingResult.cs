/*
 * Immutable, serializable outcome of content reputation analysis, built only through the three
 * factories: Defer, Rescan and Skip. Each factory fills only the fields its action uses. Every
 * other field gets TimeSpan.Zero or string.Empty, so DeferPeriod is meaningful only for Defer, and
 * HeloDomain and ClientAddress only for Rescan.
 */
using System;

namespace InterceptorContext.ContentReputation
{
    [Serializable]
    public sealed class MessageContentReputationAnalyzingResult
    {
        /// <summary>
        /// The constructor is private, so an action can never be paired with fields from another
        /// action.
        /// </summary>
        private MessageContentReputationAnalyzingResult(
            MessageContentReputationAction action,
            TimeSpan deferPeriod,
            string heloDomain,
            string clientAddress)
        {
            Action = action;
            DeferPeriod = deferPeriod;
            HeloDomain = heloDomain;
            ClientAddress = clientAddress;
        }

        /// <summary>
        /// The defer period is stored as given, with no check, so a zero or negative span passes
        /// through unchanged.
        /// </summary>
        public static MessageContentReputationAnalyzingResult CreateToDeferMessage(TimeSpan deferPeriod)
        {
            return new MessageContentReputationAnalyzingResult(MessageContentReputationAction.Defer, deferPeriod, string.Empty, string.Empty);
        }

        /// <summary>
        /// The HELO domain and client address are stored as passed, without validation.
        /// </summary>
        public static MessageContentReputationAnalyzingResult CreateToRescanMessage(
            string heloDomain,
            string clientAddress)
        {
            return new MessageContentReputationAnalyzingResult(MessageContentReputationAction.Rescan, TimeSpan.Zero, heloDomain, clientAddress);
        }

        public static MessageContentReputationAnalyzingResult CreateToSkipMessage()
        {
            return new MessageContentReputationAnalyzingResult(MessageContentReputationAction.Skip, TimeSpan.Zero, string.Empty, string.Empty);
        }

        public MessageContentReputationAction Action { get; private set; }

        public TimeSpan DeferPeriod { get; private set; }

        public string HeloDomain { get; private set; }

        public string ClientAddress { get; private set; }
    }
}
