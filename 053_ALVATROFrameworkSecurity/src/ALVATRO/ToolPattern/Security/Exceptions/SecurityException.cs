namespace ALVATRO.ToolPattern.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base of the security errors; serializable so that the fault transport can carry it from the
    /// security service to the client.
    /// </summary>
    [Serializable]
    public class SecurityException : Exception
    {
        public SecurityException()
        {
        }

        public SecurityException(string message)
            : base(message)
        {
        }

        public SecurityException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected SecurityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
