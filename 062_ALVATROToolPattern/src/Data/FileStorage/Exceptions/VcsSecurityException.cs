using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.FileStorage.Exceptions
{
    /// <summary>Exception thrown when a requested operation is not granted in current context or current
    /// configuration of the repository.</summary>
    [Serializable]
    public class VcsSecurityException : VcsOperationException
    {
        /// <summary>
        /// Initializes a new instance of the VcsSecurityException class.
        /// </summary>
        public VcsSecurityException()
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the VcsSecurityException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        public VcsSecurityException(string message) : base(message)
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the VcsSecurityException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        /// <param name="inner">The inner exception that caused this exception.</param>
        public VcsSecurityException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the VcsSecurityException class.
        /// </summary>
        /// <param name="info">An object containing all serialized data.</param>
        /// <param name="context">Describes the source and destination of a stream.</param>
        protected VcsSecurityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
