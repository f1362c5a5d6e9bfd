using System.Collections.Generic;
using System.IdentityModel.Policy;
using System.IdentityModel.Tokens;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using ALVATRO.Framework.Security.Communication;
using CommonServiceLocator;
using ALVATRO.ToolPattern.Security;
using AuthorizationContext = System.IdentityModel.Policy.AuthorizationContext;

namespace ALVATRO.Framework.Security
{
    /// <summary>
    /// Provides an implementation for processing security tokens that are included with Windows Communication Foundation (WCF)
    /// messages. This class verifies the security token with the data contained in the store.
    /// </summary>
    public class ServiceAuthorizationManager : System.ServiceModel.ServiceAuthorizationManager
    {
        /// <summary>
        /// Verifies that a message is sent by an identity with rights to Access the specified WCF service and operation.
        /// </summary>
        /// <param name="operationContext">The <see cref="T:System.ServiceModel.OperationContext"/> object that represents the execution context of the service. The operation context provides access to the <see cref="T:System.ServiceModel.Channels.RequestContext"/> object and its <see cref="P:System.ServiceModel.Channels.RequestContext.RequestMessage"/> property that represents the incoming request message. </param>
        /// <param name="message">A <see cref="T:System.ServiceModel.Channels.Message"/> object that contains the WCF message.</param>
        /// <returns>true if the client is authorized; otherwise, false.</returns>
        public override bool CheckAccess(OperationContext operationContext,
                                         ref Message message)
        {
            AuthorizationContext authContext = operationContext.ServiceSecurityContext.AuthorizationContext;

            // Without an "Identities" entry there is no caller identity to build a principal from,
            // so access is denied at once.
            if (!authContext.Properties.ContainsKey("Identities"))
                return false;

            var identities = authContext.Properties["Identities"] as List<IIdentity>;
            // Only the first identity is used; any further identities in the list are ignored.
            IIdentity identity = identities[0];

            // Roles are passed as null, so this principal has no roles of its own. It goes on the
            // thread before authentication so the security manager sees the same principal.
            IPrincipal identityPrincipal = new GenericPrincipal(identity, null);

            //Set a dummy principal so security manager shares the same principal
            Thread.CurrentPrincipal = identityPrincipal;

            SecurityToken token = GetSecurityToken(message);

            // A message without a token header is rejected before the security manager is
            // resolved.
            if (token == null)
                return false;

            ISecurityManager securityManager = ServiceLocator.Current.GetInstance<ISecurityManager>();

            if (!securityManager.Authenticate(token.AsSerializable()))
                return false;

            using (new SecuritySessionScope(securityManager.SessionManager.ActiveSession))
            {
                // Read inside the session scope, so it picks up the principal the active session
                // sets, not the placeholder above.
                identityPrincipal = Thread.CurrentPrincipal;
            }

            // WCF reads this "Principal" entry as the caller's principal when the service uses a
            // custom principal mode.
            authContext.Properties["Principal"] = identityPrincipal;

            return true;
        }

        /// <summary>
        /// Get a security token if is present in header
        /// </summary>
        /// <param name="message">Message instance</param>
        /// <returns>Security token if is present, null otherwise</returns>
        private SecurityToken GetSecurityToken(Message message)
        {
            TokenMessageHeader tokenHeader = TokenMessageHeader.ReadHeader(message.Headers);

            if (tokenHeader == null)
                return null;

            return tokenHeader.Content;
        }
    }
}
