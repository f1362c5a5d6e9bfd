using System;
using System.IdentityModel.Tokens;
using ALVATRO.ToolPattern.Security;

namespace ALVATRO.Framework.Security
{
    /// <summary>
    /// Provider to request security tokens for authentication purposes
    /// </summary>
    public interface ISecurityTokenProvider
    {
        /// <summary>
        /// Gets a value indicating whether [supports token renewal].
        /// </summary>
        /// <value><c>true</c> if [supports token renewal]; otherwise, <c>false</c>.</value>
        bool SupportsTokenRenewal { get; }

        /// <summary>
        /// Gets a value indicating whether [supports token cancellation].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [supports token cancellation]; otherwise, <c>false</c>.
        /// </value>
        bool SupportsTokenCancellation { get; }

        /// <summary>
        /// Begins the cancel token.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <param name="token">The token.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <returns></returns>
        IAsyncResult BeginCancelToken(TimeSpan timeout, SecurityToken token, AsyncCallback callback,
                                      object state);

        /// <summary>
        /// Begins the get token.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <returns></returns>
        IAsyncResult BeginGetToken(TimeSpan timeout,
                                   AsyncCallback callback,
                                   object state);

        /// <summary>
        /// Begins the renew token.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <param name="tokenToBeRenewed">The token to be renewed.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <returns></returns>
        IAsyncResult BeginRenewToken(TimeSpan timeout,
                                     SecurityToken tokenToBeRenewed,
                                     AsyncCallback callback,
                                     object state);

        /// <summary>
        /// Cancels the token.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <param name="token">The token.</param>
        void CancelToken(TimeSpan timeout, SecurityToken token);

        /// <summary>
        /// Ends the cancel token.
        /// </summary>
        /// <param name="result">The result.</param>
        void EndCancelToken(IAsyncResult result);

        /// <summary>
        /// Ends the get token.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        SecurityToken EndGetToken(IAsyncResult result);

        /// <summary>
        /// Ends the renew token.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        SecurityToken EndRenewToken(IAsyncResult result);

        /// <summary>
        /// Gets the token.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <returns></returns>
        SecurityToken GetToken(TimeSpan timeout);

        /// <summary>
        /// Gets the token.
        /// </summary>
        /// <returns></returns>
        SecurityToken GetToken();

        /// <summary>
        /// Renews the token.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <param name="tokenToBeRenewed">The token to be renewed.</param>
        /// <returns></returns>
        SecurityToken RenewToken(TimeSpan timeout, SecurityToken tokenToBeRenewed);

        /// <summary>
        /// Renews the token.
        /// </summary>
        /// <param name="tokenToBeRenewed">The token to be renewed.</param>
        /// <returns></returns>
        SecurityToken RenewToken(SecurityToken tokenToBeRenewed);

        /// <summary>
        /// Initializes the specified credentials.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        void Initialize(IAuthenticationCredentials credentials);
    }
}
