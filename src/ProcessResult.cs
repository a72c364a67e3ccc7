using System;

using Enterprise.Common;
using Enterprise.Common.Melnotec;

namespace InterceptorContext
{
    [Serializable]
    public sealed class ProcessResult
    {
        /// <summary>
        /// Both presets pass the message. Failed differs only by its Melnotec result, so a scan
        /// failure never blocks a message by itself.
        /// </summary>
        public static readonly ProcessResult Default = new ProcessResult(MelnotecResult.AllClear, FilterAction.Pass);
        public static readonly ProcessResult Failed = new ProcessResult(MelnotecResult.Failed, FilterAction.Pass);

        /// <summary>
        /// VerdictName defaults to empty and is not shown by ToString.
        /// </summary>
        public ProcessResult(MelnotecResult melnotecResult, FilterAction action, string verdictName = "")
        {
            Action = action;
            MelnotecResult = melnotecResult;
            VerdictName = verdictName;
        }

        public MelnotecResult MelnotecResult { get; private set; }

        public FilterAction Action { get; private set; }

        public string VerdictName { get; private set; }

        public override string ToString()
        {
            return string.Format("{{Action: {0}, MelnotecResult: {1}}}", Action, MelnotecResult);
        }
    }
}
