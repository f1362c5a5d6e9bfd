using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.Exceptions
{
    /// <summary>
    /// Thrown when the data store did not answer in time.
    /// </summary>
    [Serializable]
    public class TimeoutException : DataAccessException
    {
        public TimeoutException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected TimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
