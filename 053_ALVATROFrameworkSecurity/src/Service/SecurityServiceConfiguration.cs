#region

using ALVATRO.Framework.Security.Providers;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Security;

#endregion

namespace ALVATRO.Framework.Security.Service
{
    /// <summary>
    /// Holds the four collaborators a security service needs. Each is set once by the constructor
    /// and, with private setters, cannot be replaced from outside afterwards.
    /// </summary>
    public class SecurityServiceConfiguration
    {
        #region Properties

        /// <summary>
        /// Gets the security token manager.
        /// </summary>
        /// <value>The security token manager.</value>
        public ISecurityTokenManager SecurityTokenManager { get; private set; }

        /// <summary>
        /// Gets the context store provider.
        /// </summary>
        /// <value>The context store provider.</value>
        public ISecurityContextStoreProvider ContextStoreProvider { get; private set; }

        /// <summary>
        /// Gets the authentication provider.
        /// </summary>
        /// <value>The authentication provider.</value>
        public IAuthenticationProvider AuthenticationProvider { get; private set; }

        /// <summary>
        /// Gets the authorization provider.
        /// </summary>
        /// <value>The authorization provider.</value>
        public IAuthorizationProvider AuthorizationProvider { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityServiceConfiguration"/> class.
        /// </summary>
        /// <param name="securityTokenManager">The security token manager.</param>
        /// <param name="contextStoreProvider">The context store provider.</param>
        /// <param name="authenticationProvider">The authentication provider.</param>
        /// <param name="authorizationProvider">The authorization provider.</param>
        public SecurityServiceConfiguration(ISecurityTokenManager securityTokenManager, ISecurityContextStoreProvider contextStoreProvider, IAuthenticationProvider authenticationProvider, IAuthorizationProvider authorizationProvider)
        {
            // All four arguments are checked before any property is assigned, so nothing is stored
            // until every argument has passed.
            Requires.NotNull(securityTokenManager, "securityTokenManager");
            Requires.NotNull(contextStoreProvider, "contextStoreProvider");
            Requires.NotNull(authenticationProvider, "authenticationProvider");
            Requires.NotNull(authorizationProvider, "authorizationProvider");

            SecurityTokenManager = securityTokenManager;
            ContextStoreProvider = contextStoreProvider;
            AuthenticationProvider = authenticationProvider;
            AuthorizationProvider = authorizationProvider;
        }

        #endregion
    }
}
