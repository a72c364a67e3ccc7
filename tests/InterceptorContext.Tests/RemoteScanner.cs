using System;

using Enterprise.Common.Melnotec;

namespace InterceptorContext.Tests
{
    /// <summary>
    /// The scanner that the tests publish on the watchdog: it counts its calls and answers its own
    /// result, or throws the failure that the test sets.
    /// </summary>
    public sealed class RemoteScanner : IAntispamTransportProcessor, IAntivirusTransportProcessor, IAntivirusVsapiProcessor
    {
        public static readonly ProcessResult Result = new ProcessResult(MelnotecResult.AllClear, FilterAction.Delete, "remote");

        public Exception Failure { get; set; }

        public int Calls { get; private set; }

        public AntispamTransportProcessorResult Process(AntispamTransportProcessorRequest processorRequest)
        {
            return new AntispamTransportProcessorResult(Answer(), null);
        }

        public AntivirusTransportProcessorResult Process(AntivirusTransportProcessorRequest processorRequest)
        {
            return new AntivirusTransportProcessorResult(Answer(), null);
        }

        public AntivirusVsapiProcessorResult Process(AntivirusVsapiProcessorRequest processorRequest)
        {
            return new AntivirusVsapiProcessorResult(Answer(), null);
        }

        private ProcessResult Answer()
        {
            Calls++;
            if (Failure != null)
            {
                throw Failure;
            }

            return Result;
        }
    }
}
