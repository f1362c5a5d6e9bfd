using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.FileStorage.Exceptions
{
    /// <summary>Exception thrown when a specialized lock operation is attempted on a file which is already the lock holder
    /// for the requested lock type.</summary>
    /// <remarks>This allows to support the safe checkout using locking functionality. A safe checkout operation will
    /// throw this exception if the checkout is attempted with a file already checked out.</remarks>
    [Serializable]
    public class VcsFileLockedException : VcsOperationException
    {
        /// <summary>
        /// Initializes a new instance of the VcsFileLockedException class.
        /// </summary>
        public VcsFileLockedException()
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the VcsFileLockedException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        public VcsFileLockedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the VcsFileLockedException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        /// <param name="inner">The inner exception that caused this exception.</param>
        public VcsFileLockedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the VcsFileLockedException class.
        /// </summary>
        /// <param name="info">An object containing all serialized data.</param>
        /// <param name="context">Describes the source and destination of a stream.</param>
        protected VcsFileLockedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
