namespace ALVATRO.Framework.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    using ToolPattern.Security.Exceptions;

    /// <summary>
    /// Will be thrown if an instance of a type could not be serialized by one of the serializers
    /// </summary>
    [Serializable]
    public class SerializationException : SecurityException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerializationException"/> class.
        /// </summary>
        /// <param name="type">The type of the instance.</param>
        /// <param name="serializerType">The type of the serializer that failed (not part of the message).</param>
        /// <param name="innerException">The inner exception.</param>
        public SerializationException(Type type, Type serializerType, Exception innerException)
            : base(string.Format(Messages.SerializationFailed, type), innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerializationException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected SerializationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
