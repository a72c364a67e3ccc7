/*
 * Antivirus processor whose Process call goes through FallbackServiceBase.Invoke. That call gives
 * the fallback manager one call on the freshly resolved wrapped processor and one on the emergency
 * one.
 */
using Enterprise.Common.Services;

namespace InterceptorContext.FallbackServices
{
    public class AntivirusVsapiFallbackProcessor : FallbackServiceBase<IAntivirusVsapiProcessor>, IAntivirusVsapiProcessor
    {
        public AntivirusVsapiFallbackProcessor(FallbackServiceArguments<IAntivirusVsapiProcessor> arguments) :
            base(arguments)
        {
        }

        public AntivirusVsapiProcessorResult Process(AntivirusVsapiProcessorRequest processorRequest)
        {
            return Invoke(processor => processor.Process(processorRequest));
        }
    }
}
