using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.Exceptions
{
    /// <summary>
    /// Thrown when data cannot be read from or written to the data store; base of the more
    /// specific data exceptions.
    /// </summary>
    [Serializable]
    public class DataAccessException : Exception
    {
        public DataAccessException(string message)
            : base(message)
        {
        }

        public DataAccessException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected DataAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
