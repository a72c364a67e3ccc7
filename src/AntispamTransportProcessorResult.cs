/*
 * Serializable result of antispam transport processing. It pairs the ProcessResult, which carries
 * the filter action, with the set of changed message properties, and both are fixed at
 * construction.
 */
using System;

using InterceptorContext.MessageProperties;

namespace InterceptorContext
{
    [Serializable]
    public class AntispamTransportProcessorResult
    {
        public AntispamTransportProcessorResult(ProcessResult processResult, AntispamTransportMessageChangedPropertySet modifiedProperties)
        {
            ProcessResult = processResult;
            ModifiedProperties = modifiedProperties;
        }

        public ProcessResult ProcessResult { get; private set; }

        public AntispamTransportMessageChangedPropertySet ModifiedProperties { get; private set; }
    }
}
