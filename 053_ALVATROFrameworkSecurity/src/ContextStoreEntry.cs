namespace ALVATRO.Framework.Security
{
    using System;
    using ToolPattern.Security;

    /// <summary>
    /// What the context store keeps for a token: the security context, the credentials it was
    /// made from and the time (UTC) until which it holds.
    /// </summary>
    public class ContextStoreEntry
    {
        public ISecurityContext SecurityContext { get; private set; }

        public IAuthenticationCredentials Credentials { get; private set; }

        public DateTime ValidTo { get; private set; }

        public ContextStoreEntry(ISecurityContext securityContext, IAuthenticationCredentials credentials, DateTime validTo)
        {
            this.SecurityContext = securityContext;
            this.Credentials = credentials;
            this.ValidTo = validTo;
        }
    }
}
