/*
 * Reports a missing authentication as a serializable SecurityException, so callers can catch it on
 * its own or together with the other security errors.
 */
namespace ALVATRO.ToolPattern.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The user is not authenticated.
    /// </summary>
    [Serializable]
    public class NotAuthenticatedException : SecurityException
    {
        public NotAuthenticatedException()
        {
        }

        protected NotAuthenticatedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
