// Stand-in for the watchdog service's scanning engines: every message is clear, and the interceptor's own edits come back.
using InterceptorContext;
using InterceptorContext.MessageProperties;

namespace Watchdog
{
    public class WatchdogScanner : IAntispamTransportProcessor, IAntivirusTransportProcessor, IAntivirusVsapiProcessor
    {
        public AntispamTransportProcessorResult Process(AntispamTransportProcessorRequest processorRequest)
        {
            return new AntispamTransportProcessorResult(
                ProcessResult.Default,
                new AntispamTransportMessageChangedPropertySet(processorRequest.PropertySet));
        }

        public AntivirusTransportProcessorResult Process(AntivirusTransportProcessorRequest processorRequest)
        {
            return new AntivirusTransportProcessorResult(
                ProcessResult.Default,
                new AntivirusTransportMessageChangedPropertySet(processorRequest.PropertySet));
        }

        public AntivirusVsapiProcessorResult Process(AntivirusVsapiProcessorRequest processorRequest)
        {
            return new AntivirusVsapiProcessorResult(
                ProcessResult.Default,
                new VsapiMessageChangedPropertySet(processorRequest.PropertySet));
        }
    }
}
