using System;

namespace ALVATRO.Framework.Parameters.Serialization
{
	/// <summary>
	/// A container for serialized data that can be deserialized.
	/// </summary>
	public class SerializationContainer
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SerializationContainer"/> class.
		/// </summary>
		public SerializationContainer()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SerializationContainer"/> class.
		/// </summary>
		/// <param name="InnerType">The serialized object type.</param>
		/// <param name="Data">the serialized object.</param>
		public SerializationContainer(string InnerType, byte[] Data)
		{
			this.InnerType = InnerType;
			this.Data = Data;
		}

		/// <summary>
		/// Gets or sets the serialized object data.
		/// </summary>
		public byte[] Data
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the serialized object type.
		/// </summary>
		public string InnerType
		{
			get;
			set;
		}

		/// <summary>
		/// Returns the <see cref="Type"/> of the serialized object.
		/// </summary>
		/// <returns>The type of the serialized object.</returns>
		/// <exception cref="TypeLoadException"><see cref="InnerType"/> could not be resolved.</exception>
		public Type GetInnerType()
		{
			// Resolves the assembly-qualified name written at serialization time; the declaring
			// assembly must be loadable at read time.
			Type innerType = Type.GetType(this.InnerType);
			if (innerType == null)
			{
				// A null result from Type.GetType is turned into an exception, so callers never
				// get a null type.
				throw new TypeLoadException(string.Format(Messages.TypeNotFound, InnerType));
			}
			return innerType;
		}
	}
}
