#region

using System.Security.Principal;
using ALVATRO.ToolPattern.Security;
using ALVATRO.ToolPattern.Security.Entities;

#endregion

namespace ALVATRO.Framework.Security.Providers
{
    /// <summary>
    /// Interface to provide authentication functionalities
    /// </summary>
    public interface IAuthenticationProvider
    {
        /// <summary>
        /// Gets the name of the application
        /// </summary>
        /// <value>The name of the application.</value>
        string ApplicationName { get; }

        /// <summary>
        /// Validates the user.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        bool ValidateUser(string username, string password);

        /// <summary>
        /// Validates the specified authentication credentials.
        /// </summary>
        /// <param name="authenticationCredentials">The authentication credentials.</param>
        /// <returns></returns>
        IIdentity Validate(IAuthenticationCredentials authenticationCredentials);

        /// <summary>
        /// Validates when the provider is using a authentication based on sessions.
        /// </summary>
        /// <param name="authenticationCredentials">The authentication credentials.</param>
        /// <param name="minInactivityPeriod">Returns the seconds that the session is valid</param>
        /// <returns></returns>
        IIdentity Validate(IAuthenticationCredentials authenticationCredentials,out int minInactivityPeriod);

        /// <summary>
        /// Gets the user details given and User name.
        /// 
        /// <para>WebMethod:</para>
        /// *	[URL] FrameworkSecurity.asmx/GetUserDetails
        /// *	[Parameter] string username.
        /// </summary> 
        /// <param name="username">The username.</param>
        /// <returns>An IUserEntity object with user details</returns>
        IUserEntity GetUserDetails(string username);

        /// <summary>
        /// Encrypts the password.
        /// </summary>
        /// <param name="passwordToEncrypt">The password to encrypt.</param>
        /// <returns></returns>
        byte[] EncryptPassword(string passwordToEncrypt);

        /// <summary>
        /// Decrypts the password.
        /// </summary>
        /// <param name="passwordToDecrypt">The password to decrypt.</param>
        /// <returns></returns>
        string DecryptPassword(byte[] passwordToDecrypt);

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <returns></returns>
        string GetConnectionString();
    }
}
