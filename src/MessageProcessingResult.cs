/*
 * Immutable pair of a processing outcome and the properties that processing changed, generic over
 * the changed-set type. MessageProcessingResultHandler consumes both parts.
 */
namespace InterceptorContext
{
    public class MessageProcessingResult<TChangedPropertySet>
    {
        public MessageProcessingResult(TChangedPropertySet changedProperties, ProcessResult result)
        {
            ChangedProperties = changedProperties;
            Result = result;
        }

        public TChangedPropertySet ChangedProperties { get; private set; }

        public ProcessResult Result { get; private set; }
    }
}
