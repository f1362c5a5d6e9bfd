namespace ALVATRO.Framework.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    using ToolPattern.Security.Exceptions;

    /// <summary>
    /// Will be thrown if the Security Context is not set 
    /// </summary>
    [Serializable]
    public class SecurityContextNotSetException : SecurityException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityContextNotSetException"/> class.
        /// </summary>
        public SecurityContextNotSetException()
            : base(Messages.SecurityContextNotSet)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityContextNotSetException"/> class.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        public SecurityContextNotSetException(Exception innerException)
            : base(Messages.SecurityContextNotSet, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityContextNotSetException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected SecurityContextNotSetException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
