/*
 * WCF service contract that takes one antispam transport request and returns its processing
 * result.
 */
using System.ServiceModel;

namespace InterceptorContext
{
    [ServiceContract]
    public interface IAntispamTransportProcessor
    {
        [OperationContract]
        AntispamTransportProcessorResult Process(AntispamTransportProcessorRequest processorRequest);
    }
}
