using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using ALVATRO.Framework.Parameters.Encryption;
using ALVATRO.ToolPattern;

namespace ALVATRO.Framework.Parameters.Serialization
{
	/// <summary>
	/// Implementation of the <see cref="ISerializationHelper"/> interface, that provides (de-) serialization capabilities.
	/// </summary>
	public class SerializationHelper : ISerializationHelper
	{
		private readonly IEncryptor encryptor;

		/// <summary>
		/// Initializes a new instance of the <see cref="SerializationHelper"/> class.
		/// </summary>
		public SerializationHelper() : this(new DefaultEncryptor())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SerializationHelper"/> class.
		/// </summary>
		/// <param name="encryptor">The encryptor to use.</param>
		public SerializationHelper(IEncryptor encryptor)
		{
			Requires.NotNull(encryptor, "encryptor");

			this.encryptor = encryptor;
		}

		/// <summary>
		/// Serializes the provided object.
		/// </summary>
		/// <param name="objectToSerialize">The object to serialize.</param>
		/// <returns>Returns a byte array holding an XML-serialized <see cref="SerializationContainer"/> with the qualified type name and the encrypted XML data of the object.</returns>
		public byte[] Serialize(object objectToSerialize)
		{
			// Null is stored as null rather than as a container, and Deserialize maps it back to
			// null.
			if (objectToSerialize == null)
			{
				return null;
			}

			Type type = objectToSerialize.GetType();
			using (var memoryStream = new MemoryStream())
			{
				var serializer = new XmlSerializer(type);
				// The type is taken from the runtime object, not from the declared parameter type,
				// so the exact runtime type is written and restored.
				serializer.Serialize(memoryStream, objectToSerialize);

				using (var extendedStream = new MemoryStream())
				{
					// Only the inner XML is encrypted; the type name in the container stays
					// readable so the right serializer can be built before decrypting.
					byte[] encryptedValue = encryptor.Encrypt(memoryStream.ToArray());

					var extendedSerializer = new XmlSerializer(typeof(SerializationContainer));
					extendedSerializer.Serialize(extendedStream, new SerializationContainer(CreateQualifiedName(type), encryptedValue));
					return extendedStream.ToArray();
				}
			}
		}

		private static string CreateQualifiedName(Type type)
		{
			// Builds a name with only the assembly's simple name at each level, without version,
			// culture or key token. For example, a List of int becomes
			// System.Collections.Generic.List`1[[System.Int32, mscorlib]], mscorlib.
			if (type.IsGenericType)
			{
				Type[] genericArguments = type.GetGenericArguments();

				var builder = new StringBuilder();
				builder.Append(type.Namespace);
				builder.Append(".");
				builder.Append(type.Name);
				builder.Append("[[");
				for (int i = 0; i < genericArguments.Length; i++)
				{
					if (i > 0)
					{
						builder.Append("], [");
					}
					builder.Append(CreateQualifiedName(genericArguments[i]));
				}
				builder.Append("]]");

				return Assembly.CreateQualifiedName(type.Assembly.GetName().Name, builder.ToString());
			}
			return Assembly.CreateQualifiedName(type.Assembly.GetName().Name, type.FullName);
		}

		/// <summary>
		/// Deserializes a object from the provided data.
		/// </summary>
		/// <param name="data">The data to deserialize.</param>
		/// <returns>Returns the deserialized data.</returns>
		public object Deserialize(byte[] data)
		{
			if (data == null)
			{
				return null;
			}

			using (var memoryStream = new MemoryStream(data))
			{
				var extendedSerializer = new XmlSerializer(typeof(SerializationContainer));
				var container = (SerializationContainer)extendedSerializer.Deserialize(memoryStream);

				using (var innerStream = new MemoryStream(encryptor.Decrypt(container.Data)))
				{
					var serializer = new XmlSerializer(container.GetInnerType());
					return serializer.Deserialize(innerStream);
				}
			}
		}
	}
}
