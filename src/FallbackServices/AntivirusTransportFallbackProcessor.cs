/*
 * Antivirus transport processor whose Process call goes through FallbackServiceBase.Invoke. That
 * call gives the fallback manager one call on the freshly resolved wrapped processor and one on
 * the emergency processor.
 */
using Enterprise.Common.Services;

namespace InterceptorContext.FallbackServices
{
    public class AntivirusTransportFallbackProcessor :
        FallbackServiceBase<IAntivirusTransportProcessor>,
        IAntivirusTransportProcessor
    {
        public AntivirusTransportFallbackProcessor(FallbackServiceArguments<IAntivirusTransportProcessor> arguments) :
            base(arguments)
        {
        }

        public AntivirusTransportProcessorResult Process(AntivirusTransportProcessorRequest processorRequest)
        {
            return Invoke(processor => processor.Process(processorRequest));
        }
    }
}
