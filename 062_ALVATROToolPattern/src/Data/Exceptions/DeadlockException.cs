using System;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Data.Exceptions
{
    /// <summary>
    /// Thrown when the data store chose the operation as a deadlock victim.
    /// </summary>
    [Serializable]
    public class DeadlockException : DataAccessException
    {
        public DeadlockException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected DeadlockException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
