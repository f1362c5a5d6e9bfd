/*
 * Defines a serializable exception whose constructors pass an optional message and inner exception
 * unchanged to the base Exception.
 */
namespace ALVATRO.ToolPattern.Data.EF.Exceptions
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public class InvalidEntitySetException : Exception
	{
		public InvalidEntitySetException()
		{
		}

		public InvalidEntitySetException(string message)
			: base(message)
		{
		}

		public InvalidEntitySetException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Deserialization constructor: the base class restores message and inner exception from
		/// the serialized data.
		/// </summary>
		protected InvalidEntitySetException(
		SerializationInfo info,
		StreamingContext context)
			: base(info, context)
		{
		}
	}
}
