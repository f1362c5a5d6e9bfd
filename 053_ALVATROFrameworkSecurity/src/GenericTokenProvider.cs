namespace ALVATRO.Framework.Security
{
    using System;
    using System.IdentityModel.Selectors;
    using System.IdentityModel.Tokens;

    using ToolPattern.Security;

    /// <summary>
    /// Issues and renews GenericSecurityToken instances, exposing the base provider's operations
    /// through ISecurityTokenProvider.
    /// </summary>
    public class GenericTokenProvider : SecurityTokenProvider, ISecurityTokenProvider
    {
        private TimeSpan defaultTokenTimeout;
        private IAuthenticationCredentials credentials;

        public GenericTokenProvider(TimeSpan defaultTokenTimeout)
        {
            this.defaultTokenTimeout = defaultTokenTimeout;
        }
        
        public void Initialize(IAuthenticationCredentials credentials)
        {
            // The credentials are only stored; token issuing below does not read them.
            ToolPattern.Requires.NotNull(credentials, "credentials");

            this.credentials = credentials;
        }

        protected override SecurityToken GetTokenCore(TimeSpan timeout)
        {
            // Both bounds are UTC because the authenticator compares them with DateTime.UtcNow.
            var utcNow = DateTime.UtcNow;
            // For example, a 20-minute timeout at 10:00 UTC gives a window of 10:00 to 10:20.
            var validTo = utcNow.AddTicks(timeout.Ticks);
            return new GenericSecurityToken(utcNow, validTo);
        }

        /// <summary>
        /// Return a new token valid for the default timeout.
        /// </summary>
        public SecurityToken GetToken()
        {
            // Use a default timeout for the token validity period.
            return this.GetTokenCore(this.defaultTokenTimeout);
        }

        protected override SecurityToken RenewTokenCore(TimeSpan timeout, SecurityToken tokenToBeRenewed)
        {
            ToolPattern.Requires.NotNull(tokenToBeRenewed, "tokenToBeRenewed");


            // Create a new expiration time based on the specified timeout.
            var utcNow = DateTime.UtcNow;
            // The new window starts at the moment of renewal, not at the old expiry.
            var validTo = utcNow.AddTicks(timeout.Ticks);

            // Use the identifier of the expiring token for its replacement.
            return new GenericSecurityToken(tokenToBeRenewed.Id, utcNow, validTo);
        }

        /// <summary>
        /// Return a new token for the existing token previously issued
        /// by this provider, and whose validity period has expired.
        /// </summary>
        /// <param name="tokenToBeRenewed">An expired token previously issued by this provider.</param>

        public SecurityToken RenewToken(SecurityToken tokenToBeRenewed)
        {
            ToolPattern.Requires.NotNull(tokenToBeRenewed, "tokenToBeRenewed");
            // Use a default timeout for the token validity period.
            return this.RenewTokenCore(this.defaultTokenTimeout, tokenToBeRenewed);


        }


        /// <summary>
        /// The explicit interface members below only forward to the inherited SecurityTokenProvider
        /// members.
        /// </summary>
        IAsyncResult ISecurityTokenProvider.BeginCancelToken(
            TimeSpan timeout,
            SecurityToken token,
            AsyncCallback callback,
            object state)
        {
            return this.BeginCancelToken(timeout, token, callback, state);
        }

        IAsyncResult ISecurityTokenProvider.BeginGetToken(
            TimeSpan timeout,
            AsyncCallback callback,
            object state)
        {
            return this.BeginGetToken(timeout, callback, state);
        }

        IAsyncResult ISecurityTokenProvider.BeginRenewToken(
            TimeSpan timeout,
            SecurityToken tokenToBeRenewed,
            AsyncCallback callback,
            object state)
        {
            return this.BeginRenewToken(timeout, tokenToBeRenewed, callback, state);
        }

        void ISecurityTokenProvider.CancelToken(TimeSpan timeout, SecurityToken token)
        {
            this.CancelToken(timeout, token);
        }

        void ISecurityTokenProvider.EndCancelToken(IAsyncResult result)
        {
            this.EndCancelToken(result);
        }

        SecurityToken ISecurityTokenProvider.EndGetToken(IAsyncResult result)
        {
            return this.EndGetToken(result);
        }

        SecurityToken ISecurityTokenProvider.EndRenewToken(IAsyncResult result)
        {
            return this.EndRenewToken(result);
        }

        /// <summary>
        /// base.GetToken checks the timeout and then calls GetTokenCore above.
        /// </summary>
        SecurityToken ISecurityTokenProvider.GetToken(TimeSpan timeout)
        {
            return base.GetToken(timeout);
        }

        SecurityToken ISecurityTokenProvider.RenewToken(TimeSpan timeout, SecurityToken tokenToBeRenewed)
        {
            return base.RenewToken(timeout, tokenToBeRenewed);
        }
    }
}
