/*
 * Lists three content reputation outcomes: skip, defer or rescan.
 */
namespace InterceptorContext.ContentReputation
{
    public enum MessageContentReputationAction
    {
        Skip,
        Defer,
        Rescan
    }
}
