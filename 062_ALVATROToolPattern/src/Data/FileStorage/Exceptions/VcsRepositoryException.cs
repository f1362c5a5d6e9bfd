using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.FileStorage.Exceptions
{
    /// <summary>Exception thrown when a repository access fails.</summary>
    [Serializable]
    public class VcsRepositoryException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the VcsRepositoryException class.
        /// </summary>
        public VcsRepositoryException()
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the VcsRepositoryException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        public VcsRepositoryException(string message) : base(message)
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the VcsRepositoryException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        /// <param name="inner">The inner exception that caused this exception.</param>
        public VcsRepositoryException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the VcsRepositoryException class.
        /// </summary>
        /// <param name="info">An object containing all serialized data.</param>
        /// <param name="context">Describes the source and destination of a stream.</param>
        protected VcsRepositoryException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
