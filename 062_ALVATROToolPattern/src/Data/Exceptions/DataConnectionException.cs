using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.Exceptions
{
    /// <summary>
    /// Thrown when the connection to the data store failed.
    /// </summary>
    [Serializable]
    public class DataConnectionException : DataAccessException
    {
        public DataConnectionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected DataConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
