using System;

namespace InterceptorContext.MessageProperties
{
	/// <summary>
	///      Класс для описания набора контролируемых свойств изменения сообщения в транспортном анти-спаме. 
	/// </summary>
	[Serializable]
	public sealed class AntispamTransportMessageChangedPropertySet :
		MessageChangedPropertySetBase<IAntispamTransportMessage>
	{
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <remarks>
        /// Используется для сериализации сущности.
        /// </remarks>
		public AntispamTransportMessageChangedPropertySet()
		{
		}

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="properties">Свойства сообщения.</param>
        public AntispamTransportMessageChangedPropertySet(AntispamTransportMessageProperties properties)
			:base(properties)
        {
            // Copies the flag and the value separately; plain setters here do not change the flag.
            AcceptedDomainsChanged = properties.AcceptedDomainsChanged;
            AcceptedDomains = properties.AcceptedDomains;
        }

        /// <summary>
        /// Принятые домены.
        /// </summary>
        public string AcceptedDomains { get; set; }

        /// <summary>
        /// Признак изменения принятых доменов.
        /// </summary>
        public bool AcceptedDomainsChanged { get; set; }

        /// <summary>
        /// Применить настройки к сообщению.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        protected override void ApplySpecificProperties(IAntispamTransportMessage message)
		{
			// Only flagged values are written. Properties whose flag is false keep what the
			// message already has.
			if (SclChanged)
			{
				message.Scl = Scl;
			}

	        if (AcceptedDomainsChanged)
	        {
	            message.AcceptedDomains = AcceptedDomains;
	        }
		}
	}
}
