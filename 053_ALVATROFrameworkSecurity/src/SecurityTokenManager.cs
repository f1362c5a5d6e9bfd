using System.Collections.Generic;
using System.IdentityModel.Selectors;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Security;

namespace ALVATRO.Framework.Security
{
    /// <summary>
    /// Security token manager for ISecurityService. 
    /// </summary>
    public class SecurityTokenManager : System.IdentityModel.Selectors.SecurityTokenManager, ISecurityTokenManager
    {
        /// <summary>
        /// The provider, authenticator and context store are set only by the four-argument
        /// constructor. With the serializer-only constructor, only CreateSecurityTokenSerializer
        /// works.
        /// </summary>
        private ISecurityTokenProvider securityTokenProvider;
        private SecurityTokenAuthenticator securityTokenAuthenticator;
        private SecurityTokenSerializer securityTokenSerializer;
        private ISecurityContextStoreProvider contextStoreProvider;

        /// <summary>
        /// Initialized a new instance of SecurityTokenManager
        /// </summary>
        /// <param name="securityTokenProvider">Security token provider instance</param>
        /// <param name="securityTokenAuthenticator">Security token authenticator instance</param>
        /// <param name="securityTokenSerializer">Security token serializer instance</param>
        /// <param name="contextStoreProvider">Security context store provider instance</param>
        public SecurityTokenManager(ISecurityTokenProvider securityTokenProvider, SecurityTokenAuthenticator securityTokenAuthenticator, 
            SecurityTokenSerializer securityTokenSerializer, ISecurityContextStoreProvider contextStoreProvider)
        {
            this.securityTokenProvider = securityTokenProvider;
            this.securityTokenAuthenticator = securityTokenAuthenticator;
            this.securityTokenSerializer = securityTokenSerializer;
            this.contextStoreProvider = contextStoreProvider;
        }

        /// <summary>
        /// Initialized a new instance of SecurityTokenManager
        /// </summary>
        /// <param name="securityTokenSerializer">Security token serializer instance</param>
        public SecurityTokenManager(SecurityTokenSerializer securityTokenSerializer)
        {
            this.securityTokenSerializer = securityTokenSerializer;
        }

        /// <summary>
        /// Initializes the Security Token Provider with login credentials. 
        /// </summary>
        public void Initialize(IAuthenticationCredentials credentials)
        {
            // Credentials are handed to the provider, which requires the four-argument
            // constructor.
            Requires.NotNull(credentials, "credentials");
            
            securityTokenProvider.Initialize(credentials);
        }

        /// <summary>
        /// Creates a token authenticator for validation of client requests
        /// </summary>
        /// <param name="tokenRequirement">security token requirement</param>
        /// <param name="outOfBandTokenResolver">A token resolver used with a token authenticator instance</param>
        /// <returns>A security token authenticator</returns>
        public override SecurityTokenAuthenticator CreateSecurityTokenAuthenticator(SecurityTokenRequirement tokenRequirement, out SecurityTokenResolver outOfBandTokenResolver)
        {                       
            // Every token currently in the context store becomes resolvable for the authenticator.
            // The resolver is a snapshot, so later entries are seen only on the next call.
            List<System.IdentityModel.Tokens.SecurityToken> tokens = new List<System.IdentityModel.Tokens.SecurityToken>();
            foreach (ContextStoreEntry item in contextStoreProvider.GetAllEntries())
            {
                tokens.Add(item.SecurityContext.Token);
            }
            // true lets key identifiers that use local ids match these tokens.
            outOfBandTokenResolver = SecurityTokenResolver.CreateDefaultSecurityTokenResolver(tokens.AsReadOnly(), true);

            // The same authenticator instance is returned for every requirement.
            return securityTokenAuthenticator;
        }

        /// <summary>
        /// Creates the Security Token provider to be used. 
        /// </summary>
        /// <param name="tokenRequirement">security token requirement</param>
        /// <returns>A SecurityTokenProvider</returns>
        public override SecurityTokenProvider CreateSecurityTokenProvider(SecurityTokenRequirement tokenRequirement)
        {
            // Null when the provider is not a SecurityTokenProvider.
            return securityTokenProvider as SecurityTokenProvider;
        }

        /// <summary>
        /// Creates the Security Token serializer to be used. 
        /// </summary>
        /// <param name="version">Version choice for token serializer</param>
        /// <returns>A SecurityTokenSerializer</returns>
        public override SecurityTokenSerializer CreateSecurityTokenSerializer(SecurityTokenVersion version)
        {
            // The version is ignored. TokenSerializer calls this with null.
            return securityTokenSerializer;
        }        
    }
}
