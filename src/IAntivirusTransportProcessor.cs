/*
 * WCF service contract that takes one antivirus transport request and returns its processing
 * result.
 */
using System.ServiceModel;

namespace InterceptorContext
{
    [ServiceContract]
    public interface IAntivirusTransportProcessor
    {
        [OperationContract]
        AntivirusTransportProcessorResult Process(AntivirusTransportProcessorRequest processorRequest);
    }
}
