namespace ALVATRO.Framework.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    using ToolPattern.Security.Exceptions;

    /// <summary>
    /// Will be thrown if the authentication provider is not found as per configuration
    /// </summary>
    [Serializable]
    public class AuthenticationProviderNotFoundException : SecurityException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationProviderNotFoundException"/> class.
        /// </summary>
        public AuthenticationProviderNotFoundException()
            : base(Messages.AuthenticationProviderNotFound)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationProviderNotFoundException"/> class.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        public AuthenticationProviderNotFoundException(Exception innerException)
            : base(Messages.AuthenticationProviderNotFound, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationProviderNotFoundException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected AuthenticationProviderNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
