namespace ALVATRO.ToolPattern.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The user has no permission for this operation.
    /// </summary>
    [Serializable]
    public class NotAuthorizedException : SecurityException
    {
        public NotAuthorizedException()
        {
        }

        protected NotAuthorizedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
