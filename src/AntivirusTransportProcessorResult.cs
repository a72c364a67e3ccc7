/*
 * Serializable result of antivirus transport processing. It pairs the ProcessResult, which carries
 * the filter action, with the set of changed message properties, and both are fixed at
 * construction.
 */
using System;

using InterceptorContext.MessageProperties;

namespace InterceptorContext
{
    [Serializable]
    public class AntivirusTransportProcessorResult
    {
        public AntivirusTransportProcessorResult(ProcessResult processResult, AntivirusTransportMessageChangedPropertySet modifiedProperties)
        {
            ProcessResult = processResult;
            ModifiedProperties = modifiedProperties;
        }

        public ProcessResult ProcessResult { get; private set; }

        public AntivirusTransportMessageChangedPropertySet ModifiedProperties { get; private set; }
    }
}
