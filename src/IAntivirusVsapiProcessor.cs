/*
 * WCF service contract that takes one antivirus Vsapi request and returns its result.
 */
using System.ServiceModel;

namespace InterceptorContext
{
    [ServiceContract]
    public interface IAntivirusVsapiProcessor
    {
        [OperationContract]
        AntivirusVsapiProcessorResult Process(AntivirusVsapiProcessorRequest processorRequest);
    }
}
