/*
 * Holds one shared header-name constant for quarantine identifiers on messages.
 */
namespace InterceptorContext.ContentReputation
{
    public static class ContentReputationConstants
    {
        public const string QuarantineIdHeaderName = "X-KSE-QuarantineId";
    }
}
