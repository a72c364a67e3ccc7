/*
 * Serializable antivirus transport request holding a content id and a property set, both fixed at
 * construction.
 */
using System;

using InterceptorContext.MessageProperties;

namespace InterceptorContext
{
    [Serializable]
    public class AntivirusTransportProcessorRequest
    {
        public AntivirusTransportProcessorRequest(Guid contentId, AntivirusTransportMessageProperties propertySet)
        {
            ContentId = contentId;
            PropertySet = propertySet;
        }

        public Guid ContentId { get; private set; }

        public AntivirusTransportMessageProperties PropertySet { get; private set; }

        public override string ToString()
        {
            // The text form comes from the property set alone and leaves out the content id.
            return PropertySet.ToString();
        }
    }
}
