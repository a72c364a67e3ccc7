/*
 * Base processor that scans nothing. After checking that the context is non-null, Process returns
 * a Failed Melnotec result together with the fallback filter action chosen at construction,
 * whatever the message holds. Subclasses may override Process.
 */
using Enterprise.Common;
using Enterprise.Common.Melnotec;

namespace InterceptorContext
{
    public abstract class EmergencyMessageProcessor<TMessage> : IMessageProcessor<TMessage>
        where TMessage : IMessage
    {
        private readonly FilterAction _fallbackObjectAction;

        protected EmergencyMessageProcessor(FilterAction fallbackObjectAction)
        {
            _fallbackObjectAction = fallbackObjectAction;
        }

        public virtual ProcessResult Process(MessageContext<TMessage> context)
        {
            AdvancedGuard.CheckValuesNotNull(new { context });
            return new ProcessResult(MelnotecResult.Failed, _fallbackObjectAction);
        }
    }
}
