/*
 * WCF service contract that takes a quarantine Guid and returns that message's content reputation
 * analysis result.
 */
using System;
using System.ServiceModel;

namespace InterceptorContext.ContentReputation
{
    [ServiceContract]
    public interface IContentReputationService
    {
        [OperationContract]
        MessageContentReputationAnalyzingResult AnalyzeMessageContentReputation(Guid quarantineId);
    }
}
