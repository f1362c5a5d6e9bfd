using System.IdentityModel.Tokens;
using ALVATRO.ToolPattern.Security;

namespace ALVATRO.Framework.Security
{
    /// <summary>
    /// Interface for explicit allow token and login access.
    /// For example when a application is created it is only allowed to login and use to token.
    /// It cannot be used to exchange the security token(s) to be used in one or multiple security provider.
    /// </summary>
    public interface ITokenAccessor
    {
        #region Interface members

        /// <summary>
        /// Gets the security token after all required logins.
        /// </summary>
        /// <value>The security token.</value>
        SecurityToken SecurityToken { get; }


        /// <summary>
        /// Gets the security token after all required logins.
        /// </summary>
        /// <value>The security token.</value>
        ISecurityToken SecurityTokenAfterLogin { get; }



        /// <summary>
        /// Notify to the accessor provider a successful login.
        /// </summary>
        /// <param name="token">The token of the remote login.</param>
        void OnLoggedIn(SecurityToken token);

        /// <summary>
        /// Notify to the accessor provider an attempt to login.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        bool OnLoggingOut(SecurityToken token);

        /// <summary>
        /// Notify to the accessor provider a successfull logout.
        /// </summary>
        /// <param name="token">The token.</param>
        void OnLoggedOut(SecurityToken token);

        /// <summary>
        /// Occurs the token expired.
        /// </summary>
        /// <param name="token">The token.</param>
        void OnTokenExpired(SecurityToken token);

        /// <summary>
        /// Processes when the token is not valid.
        /// </summary>
        /// <param name="token">The token.</param>
        void OnTokenNotValid(SecurityToken token);

        /// <summary>
        /// Occurs the token expired.
        /// </summary>
        void OnTokenExpired();

        /// <summary>
        /// Renews the security token.
        /// </summary>
        void RenewSecurityToken();

        #endregion
    }
}
