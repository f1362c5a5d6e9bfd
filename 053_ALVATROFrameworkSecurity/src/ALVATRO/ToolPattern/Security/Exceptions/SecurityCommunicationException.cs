/*
 * Wraps another exception in a serializable SecurityException and keeps its message, so it is
 * caught together with the other security errors.
 */
namespace ALVATRO.ToolPattern.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Wraps a communication failure met while calling the security service.
    /// </summary>
    [Serializable]
    public class SecurityCommunicationException : SecurityException
    {
        public SecurityCommunicationException()
        {
        }

        /// <summary>
        /// innerException must not be null, because its Message is read to form this exception's
        /// message.
        /// </summary>
        public SecurityCommunicationException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }

        protected SecurityCommunicationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
