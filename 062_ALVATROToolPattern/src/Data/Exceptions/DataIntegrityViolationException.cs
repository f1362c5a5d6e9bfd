using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.Exceptions
{
    /// <summary>
    /// Thrown when data would break an integrity rule of the data store.
    /// </summary>
    [Serializable]
    public class DataIntegrityViolationException : DataAccessException
    {
        public DataIntegrityViolationException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected DataIntegrityViolationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
