namespace ALVATRO.Framework.Parameters.Serialization
{
    /// <summary>
    /// Defines the operations over an object serialization mechanism. 
    /// </summary>
    public interface ISerializationHelper
    {
        /// <summary>
        /// Restores an object from a byte array.
        /// </summary>
        /// <param name="data">byte array.</param>
        /// <returns>The restored object.</returns>
        object Deserialize(byte[] data);

        /// <summary>
        /// Serializes an object to a byte array.
        /// </summary>
        /// <param name="objectToSerialize">the object to serialize.</param>
        /// <returns>The resulted byte array.</returns>
        byte[] Serialize(object objectToSerialize);
    }
}
