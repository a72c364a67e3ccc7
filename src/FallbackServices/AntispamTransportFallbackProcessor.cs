/*
 * Antispam transport processor whose Process call goes through FallbackServiceBase.Invoke. That
 * call gives the fallback manager one call on the freshly resolved wrapped processor and one on
 * the emergency processor.
 */
using Enterprise.Common.Services;

namespace InterceptorContext.FallbackServices
{
    public class AntispamTransportFallbackProcessor : FallbackServiceBase<IAntispamTransportProcessor>, IAntispamTransportProcessor
    {
        public AntispamTransportFallbackProcessor(FallbackServiceArguments<IAntispamTransportProcessor> arguments)
            : base(arguments)
        {
        }

        public AntispamTransportProcessorResult Process(AntispamTransportProcessorRequest processorRequest)
        {
            return Invoke(processor => processor.Process(processorRequest));
        }
    }
}
