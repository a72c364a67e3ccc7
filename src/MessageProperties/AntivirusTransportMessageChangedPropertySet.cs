using System;

namespace InterceptorContext.MessageProperties
{
	/// <summary>
	///     Класс для описания набора контролируемых свойств изменения сообщения в транспортном анти-вирусе. 
	/// </summary>
	[Serializable]
	public sealed class AntivirusTransportMessageChangedPropertySet :
		MessageChangedPropertySetBase<IAntivirusTransportMessage>
	{
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <remarks>
        /// Используется для сериализации сущности.
        /// </remarks>
		public AntivirusTransportMessageChangedPropertySet()
		{
		}

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="properties">Свойства сообщения.</param>
        public AntivirusTransportMessageChangedPropertySet(AntivirusTransportMessageProperties properties)
			:base(properties)
		{
            // Each flag is copied from the source rather than derived here. The value setters on
            // this class do not touch the flags.
            AntivirusStampChanged = properties.AntivirusStampChanged;
            AntivirusStamp = properties.AntivirusStamp;
            AttachmentsToAddChanged = properties.AttachmentsToAddChanged;
            AttachmentsToAdd = properties.AttachmentsToAdd;
            AttachmentNamesToRemoveChanged = properties.AttachmentNamesToRemoveChanged;
            AttachmentNamesToRemove = properties.AttachmentNamesToRemove;
            HasInfectedAttachmentsThatShouldBeRemoved = properties.HasInfectedAttachmentsThatShouldBeRemoved;
        }

        /// <summary>
        ///     Антивирусная метка.
        /// </summary>
        public uint AntivirusStamp { get; set; }

        /// <summary>
        ///     Признак изменения антивирусной метки.
        /// </summary>
        public bool AntivirusStampChanged { get; set; }

        /// <summary>
        ///     Информации о добавляемых вложениях.
        /// </summary>
        public AttachmentToAddInfo[] AttachmentsToAdd { get; set; }

        /// <summary>
        ///     Признак изменения информации о добавляемых вложениях.
        /// </summary>
        public bool AttachmentsToAddChanged { get; set; }

        /// <summary>
        ///     Имена удаляемых вложений.
        /// </summary>
        public string[] AttachmentNamesToRemove { get; set; }

        /// <summary>
        ///     Признак изменения имен удаляемых вложений.
        /// </summary>
        public bool AttachmentNamesToRemoveChanged { get; set; }

        /// <summary>
        ///     Возвращает или задает значение, указывающее, есть ли зараженные вложения, которые следует удалить.
        /// </summary>
        public bool HasInfectedAttachmentsThatShouldBeRemoved { get; set; }

        /// <summary>
        ///     Применить настройки к сообщению.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        protected override void ApplySpecificProperties(IAntivirusTransportMessage message)
		{
			if (SclChanged)
			{
				message.Scl = Scl;
			}

			// Each group is applied only when its flag is set, so an empty array with a true flag
			// still overwrites the message value.
			if (AntivirusStampChanged)
			{
				message.AntivirusStamp = AntivirusStamp;
			}

			if (AttachmentsToAddChanged)
			{
				message.AttachmentsToAdd = AttachmentsToAdd;
			}

			if (AttachmentNamesToRemoveChanged)
			{
				message.AttachmentNamesToRemove = AttachmentNamesToRemove;
			}

			// This one has no Changed flag: the scan's removal decision is written as it is.
			message.HasInfectedAttachmentsThatShouldBeRemoved = HasInfectedAttachmentsThatShouldBeRemoved;
		}
	}
}
