using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.FileStorage.Exceptions
{
    /// <summary>This exception if thrown when trying to register two or mor mappings for the same, or overlapping, 
    /// regular expressions.</summary>
    [Serializable]
    public class MappingExistsException : Exception
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the MappingExistsException class.
        /// </summary>
        public MappingExistsException()
            : base()
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the MappingExistsException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        public MappingExistsException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// 	Initializes a new instance of the MappingExistsException class.
        /// </summary>
        /// <param name="message"> The exception message describing why this exception is thrown.</param>
        /// <param name="inner">The inner exception that caused this exception.</param>
        public MappingExistsException(string message, Exception inner)
            : base(message, inner)
        {
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Initializes a new instance of the MappingExistsException class.
        /// </summary>
        /// <param name="info">An object containing all serialized data.</param>
        /// <param name="context">Describes the source and destination of a stream.</param>
        protected MappingExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
