/*
 * Serializable antivirus result that pairs a ProcessResult with the changed property set. Both
 * properties have public setters, so either one can be replaced after construction.
 */
using System;

using InterceptorContext.MessageProperties;

namespace InterceptorContext
{
    [Serializable]
    public class AntivirusVsapiProcessorResult
    {
        public AntivirusVsapiProcessorResult(ProcessResult processResult, VsapiMessageChangedPropertySet modifiedProperties)
        {
            ProcessResult = processResult;
            ModifiedProperties = modifiedProperties;
        }

        public ProcessResult ProcessResult { get; set; }

        public VsapiMessageChangedPropertySet ModifiedProperties { get; set; }
    }
}
