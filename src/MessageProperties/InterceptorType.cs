/*
 * Lists the four interceptor kinds that can produce a message.
 */
namespace InterceptorContext.MessageProperties
{
    public enum InterceptorType
    {
        SmtpAntispam,
        RoutingAntivirus,
        RoutingAntispam,
        EwsBackgroundScanner
    }
}
