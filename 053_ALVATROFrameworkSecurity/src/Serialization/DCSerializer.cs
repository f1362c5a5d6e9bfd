using System;
using System.IO;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Serialization
{
    /// <summary>
    /// A service serializer using Data Contract Serialization methodology.
    /// </summary>
    public class DCSerializer : ISerializer
    {
        /// <summary>
        /// Serializes a type instance into a byte array.
        /// </summary>
        /// <typeparam name="T">Type of object to serialize.</typeparam>
        /// <param name="instance">Instance of type T to serialize.</param>
        /// <returns>An array of type <see cref="System.Byte"/>.</returns>
        public Byte[] Serialize<T>(T instance)
        {
            Byte[] bytes = null;
            // A null instance yields null, not an empty array.
            if (instance != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    try
                    {
                        // The contract comes from typeof(T), not the runtime type. A subtype not
                        // declared as a known type fails, wrapped as SerializationException.
                        DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                        serializer.WriteObject(ms, instance);
                        ms.Position = 0;
                        bytes = ms.ToArray();
                    }
                    catch (Exception ex)
                    {
                        throw new ALVATRO.Framework.Security.Exceptions.SerializationException(typeof(T), GetType(), ex);
                    }
                    finally
                    {
                        ms.Close();
                    }
                }
            }
            return bytes;
        }

        /// <summary>
        /// Deserialize a byte array into a value-type instance.
        /// </summary>
        /// <typeparam name="T">Type of instance to return.</typeparam>
        /// <param name="serializedInstance">An array of type <see cref="System.Byte"/>.</param>
        /// <returns>Returns an instance of Type T</returns>
        public T Deserialize<T>(byte[] serializedInstance)
        {
            T instance = default(T);
            // Null input returns default(T).
            if (serializedInstance != null)
            {
                using (MemoryStream ms = new MemoryStream(serializedInstance))
                {
                    try
                    {
                        // Must use the same T as serialization, because the expected root element
                        // name and namespace come from T.
                        DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                        instance = (T)serializer.ReadObject(ms);
                    }
                    catch (Exception ex)
                    {
                        throw new ALVATRO.Framework.Security.Exceptions.DeserializationException(typeof(T), GetType(), ex);
                    }
                    finally
                    {
                        ms.Close();
                    }
                }
            }
            return instance;
        }
    }
}
