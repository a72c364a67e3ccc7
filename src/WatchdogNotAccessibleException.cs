/*
 * Exception carrying a localized message from the resource provider and wrapping the cause;
 * FallbackSwitcher raises it when the endpoint is missing.
 */
using System;

using Enterprise.Common.Localizing;

namespace InterceptorContext
{
    public class WatchdogNotAccessibleException : ApplicationException
    {
        public WatchdogNotAccessibleException(IResourceProvider resourceProvider, Exception innerException)
            : base(resourceProvider.GetString_Service_Watchdog_NotAccessible(), innerException)
        {
        }
    }
}
