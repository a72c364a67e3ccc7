/*
 * Lists scan modes, with Unknown as the zero default.
 */
namespace InterceptorContext
{
    public enum ScanType
    {
        Unknown,
        OnAccess,
        Background,
        Proactive
    }
}
