/*
 * Serializable antivirus request that carries the general MessageProperties set rather than a
 * transport-specific one, together with a content id.
 */
using System;

using InterceptorContext.MessageProperties;

namespace InterceptorContext
{
    [Serializable]
    public class AntivirusVsapiProcessorRequest
    {
        public AntivirusVsapiProcessorRequest(Guid contentId, MessageProperties.MessageProperties propertySet)
        {
            ContentId = contentId;
            PropertySet = propertySet;
        }

        public Guid ContentId { get; private set; }

        public MessageProperties.MessageProperties PropertySet { get; private set; }

        public override string ToString()
        {
            // The text form comes from the property set alone and leaves out the content id.
            return PropertySet.ToString();
        }
    }
}
