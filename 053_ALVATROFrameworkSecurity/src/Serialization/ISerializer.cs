namespace ALVATRO.Framework.Security.Serialization
{
    /// <summary>
    /// Interface to serialize objects into a string
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Serialize an object
        /// </summary>
        /// <typeparam name="T">Type of the object to serialize</typeparam>
        /// <param name="instance">Instance to serialize</param>
        /// <returns>Serilized content</returns>
        byte[] Serialize<T>(T instance);

        /// <summary>
        /// Deserialize an object
        /// </summary>
        /// <typeparam name="T">Type of the object to deserialize</typeparam>
        /// <param name="serializedInstance">Serialized content</param>
        /// <returns>Deserialized object</returns>
        T Deserialize<T>(byte[] serializedInstance);
    }
}
