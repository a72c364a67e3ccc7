using System;
using Common.Emailing;

namespace InterceptorContext.MessageProperties
{
	/// <summary>
	///      Базовый класс для описания набора контролируемых свойств изменения сообщения. 
	/// </summary>
	[Serializable]
	public abstract class MessageChangedPropertySetBase<TMessage> : IChangedPropertySet
		where TMessage : IMessage
	{
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <remarks>
        /// Используется для сериализации.
        /// </remarks>
		public MessageChangedPropertySetBase()
		{
		}

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="properties">Свойства сообщения.</param>
        protected MessageChangedPropertySetBase(MessagePropertiesBase properties)
		{
			// Copies every value with its flag. Only values whose flag is true are later written
			// by ApplyTo.
			UpdateContentChanged = properties.UpdateContentChanged;
			UpdateContent = properties.UpdateContent;
			SubjectChanged = properties.SubjectChanged;
			Subject = properties.Subject;
			NewHeadersChanged = properties.NewHeadersChanged;
			NewHeaders = properties.NewHeaders;
			SclChanged = properties.SclChanged;
			Scl = properties.Scl;
		}

		/// <summary>
		///      Признак, указывающий на необходимость утановки свойства UpdateContent
		///      применяемым к сообщению IMessage.UpdateContent.
		/// </summary>
		public bool UpdateContent { get; set; }

		/// <summary>
		///     Признак, указывающий, нужно ли вносить изменения в IMessage.UpdateContent.
		/// </summary>
		public bool UpdateContentChanged { get; set; }

		/// <summary>
		///     Строка, содержащая тему письма.
		/// </summary>
		public string Subject { get; set; }

		/// <summary>
		///     Признак, указывающий, нужно ли вносить изменения в IMessage.Subject.
		/// </summary>
		public bool SubjectChanged { get; set; }

		/// <summary>
		///     Новые заголовки письма.
		/// </summary>
		public MessageHeader[] NewHeaders { get; set; }

		/// <summary>
		///     Признак, указывающий, нужно ли вносить изменения в IMessage.NewHeaders.
		/// </summary>
		public bool NewHeadersChanged { get; set; }

		/// <summary>
		///     Значение SCL анти-спамом.
		/// </summary>
		public string Scl { get; set; }

		/// <summary>
		///     Признак, указывающий, нужно ли вносить изменения в IAntispamTransportMessage.Scl.
		/// </summary>
		public bool SclChanged { get; set; }

		public override string ToString()
		{
			return MessagePropertiesHelper.ConvertToString(this);
		}

        #region Functions

        /// <summary>
        /// Применить настройки к сообщению.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <returns>Сообщение с учтенными настройками.</returns>
        public TMessage ApplyTo(TMessage message, bool skipSubjectApplying = false)
		{
			// Unflagged properties are left untouched on the target message.
			if (UpdateContentChanged)
			{
				message.UpdateContent = UpdateContent;
			}

			// With skipSubjectApplying true, the subject is never written, even when
			// SubjectChanged is set.
			if (SubjectChanged && !skipSubjectApplying)
			{
				message.Subject = Subject;
			}

			if (NewHeadersChanged)
			{
				message.NewHeaders = NewHeaders;
			}

			// Derived properties are applied after the common ones.
			ApplySpecificProperties(message);

			// Returns the same instance it was given, now modified in place.
			return message;
		}

		protected abstract void ApplySpecificProperties(TMessage message);

		#endregion
	}
}
