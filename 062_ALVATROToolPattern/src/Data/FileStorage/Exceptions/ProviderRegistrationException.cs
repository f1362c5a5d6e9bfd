using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.FileStorage.Exceptions
{
    /// <summary>Exception thrown by the registration of a provider.</summary>
    /// <remarks>Registration of a provider could fail due for example to the provider key is already in use by
    /// another provider.</remarks>
    [Serializable]
    public class ProviderRegistrationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the ProviderRegistrationException class.
        /// </summary>
        public ProviderRegistrationException()
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the ProviderRegistrationException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        public ProviderRegistrationException(string message) : base(message)
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the ProviderRegistrationException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        /// <param name="inner">The inner exception that caused this exception.</param>
        public ProviderRegistrationException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProviderRegistrationException class.
        /// </summary>
        /// <param name="info">An object containing all serialized data.</param>
        /// <param name="context">Describes the source and destination of a stream.</param>
        protected ProviderRegistrationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
