using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.FileStorage.Exceptions
{
    /// <summary>Exception thrown when some operation performed on the vcs fails.</summary>
    /// <remarks>Also required to be thrown by interface implementations since clients of those implementations
    /// should have enough information for handling problems.</remarks>
    [Serializable]
    public class VcsOperationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the VcsOperationException class.
        /// </summary>
        public VcsOperationException()
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the VcsOperationException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        public VcsOperationException(string message) : base(message)
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the VcsOperationException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        /// <param name="inner">The inner exception that caused this exception.</param>
        public VcsOperationException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the VcsOperationException class.
        /// </summary>
        /// <param name="info">An object containing all serialized data.</param>
        /// <param name="context">Describes the source and destination of a stream.</param>
        protected VcsOperationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
