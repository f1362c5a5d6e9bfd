/*
 * Wraps an optional inner principal together with a scope Guid. A null inner principal yields a
 * null Identity, and IsInRole returns false.
 */
namespace ALVATRO.Framework.Security
{
    using System;
    using System.Security.Principal;
    
    internal class SecurityPrincipal : IPrincipal
    {
        public IPrincipal Principal { get; private set; }

        public Guid ScopeId { get; private set; }

        public IIdentity Identity => this.Principal?.Identity;

        public SecurityPrincipal(IPrincipal principal, Guid scopeId)
        {
            this.Principal = principal;
            this.ScopeId = scopeId;
        }

        public bool IsInRole(string role)
        {
            return this.Principal != null && this.Principal.IsInRole(role);
        }
    }
}
