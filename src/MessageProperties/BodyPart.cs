using System;

namespace InterceptorContext.MessageProperties
{
	/// <summary>
	///     Часть сообщения, существующая в виде потока байт.
	/// </summary>
	[Serializable]
	public class BodyPart
	{
		/// <summary>
		/// There is no parameterless constructor, and both properties are fixed once built.
		/// </summary>
		public BodyPart(Guid objectStoredMailBodyId, BodyPartType bodyPartType)
		{
			ObjectStoredMailBodyId = objectStoredMailBodyId;
			BodyPartType = bodyPartType;
		}

		/// <summary>
		///     GUID объекта с телом сообщения, проверяемого текущим проактивным агентом.
		/// </summary>
		public Guid ObjectStoredMailBodyId { get; }

		public BodyPartType BodyPartType { get; }
	}
}
