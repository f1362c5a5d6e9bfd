namespace ALVATRO.Framework.Security.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    using ToolPattern.Security.Exceptions;

    /// <summary>
    /// Will be thrown if the authorization provider is not found as per configuration
    /// </summary>
    [Serializable]
    public class AuthorizationProviderNotFoundException : SecurityException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationProviderNotFoundException"/> class.
        /// </summary>
        public AuthorizationProviderNotFoundException()
            : base(Messages.AuthorizationProviderNotFound)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationProviderNotFoundException"/> class.
        /// </summary>
        /// <param name="innerException">The inner exception.</param>
        public AuthorizationProviderNotFoundException(Exception innerException)
            : base(Messages.AuthorizationProviderNotFound, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationProviderNotFoundException"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected AuthorizationProviderNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
