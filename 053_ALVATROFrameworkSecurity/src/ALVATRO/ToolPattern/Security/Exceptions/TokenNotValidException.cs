namespace ALVATRO.ToolPattern.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A token the security service does not know (never issued, or already removed).
    /// </summary>
    [Serializable]
    public class TokenNotValidException : SecurityException
    {
        public TokenNotValidException()
        {
        }

        protected TokenNotValidException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
