using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ALVATRO.Framework.Security.Serialization
{
    /// <summary>
    /// A generic type serialization container for common serialization states.
    /// </summary>
    /// <typeparam name="T">Unserialized cache type.</typeparam>
    [Serializable]
    [DataContract]
    public struct Serialized<T, Serializer> where Serializer : class, ISerializer, new()
    {
        /// <summary>
        /// A byte array containing the serialized data.
        /// </summary>
        [DataMember]
        public byte[] Data;

        /// <summary>
        /// Not a data member. Only Data is serialized, and the value is rebuilt from it on demand.
        /// </summary>
        private T value;

        /// <summary>
        /// Unserializes data into type T.
        /// </summary>
        [XmlIgnore]
        public T Value
        {
            get
            {
                // A default value, such as 0 for int, also counts as not yet loaded, so it is read
                // from Data again on every access.
                if (value == null || value.Equals(default(T)))
                {
                    // Cached in this struct value only. When Value is read through a copy, the
                    // cache is lost with the copy.
                    this.value = SerializerInstance.Deserialize<T>(Data);
                }
                return this.value;
            }
            set
            {
                this.value = value;
                // Keeps Data in step with the value. Null clears Data.
                Data = value != null ? SerializerInstance.Serialize<T>(value) : null;
            }
        }

        /// <summary>
        /// Overridden constructor of generic type to take input and attempt serialization.
        /// </summary>
        /// <param name="value"></param>
        public Serialized(T value) : this()
        {
            Value = value;
        }
        
        /// <summary>
        /// Constructs a serialized instance using the data parameter.
        /// </summary>
        /// <param name="data">An array of type <see cref="System.Byte"/>.</param>
        public Serialized(byte[] data) : this()
        {
            Data = data;
        }

        private ISerializer SerializerInstance
        {
            get
            {    
                // A new serializer per access, so state cached inside a serializer instance is not
                // reused.
                return Activator.CreateInstance<Serializer>();
            }
        }
    }
}
