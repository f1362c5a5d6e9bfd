namespace ALVATRO.Framework.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    using ToolPattern.Security.Exceptions;

    /// <summary>
    /// Will be thrown if the ITokenAccessor implementation is invalid 
    /// </summary>
    [Serializable]
    public class InvalidITokenAccessorImplementationException : SecurityException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidITokenAccessorImplementationException"/> class.
        /// </summary>
        public InvalidITokenAccessorImplementationException()
            : base(Messages.InvalidITokenAccessorImplementation)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidITokenAccessorImplementationException"/> class.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        public InvalidITokenAccessorImplementationException(Exception innerException)
            : base(Messages.InvalidITokenAccessorImplementation, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidITokenAccessorImplementationException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected InvalidITokenAccessorImplementationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
