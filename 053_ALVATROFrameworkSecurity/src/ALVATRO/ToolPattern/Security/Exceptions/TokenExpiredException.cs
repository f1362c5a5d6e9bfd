namespace ALVATRO.ToolPattern.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A token whose validity period has ended.
    /// </summary>
    [Serializable]
    public class TokenExpiredException : SecurityException
    {
        public TokenExpiredException()
        {
        }

        protected TokenExpiredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
