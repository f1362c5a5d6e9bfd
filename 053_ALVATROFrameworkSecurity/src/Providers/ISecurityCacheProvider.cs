using ALVATRO.ToolPattern.Security;

namespace ALVATRO.Framework.Security.Providers
{
    /// <summary>
    /// Provider to control the security cache.
    /// </summary>
    public interface ISecurityCacheProvider
    {
        /// <summary>
        /// Updates the specified authentication credentials.
        /// </summary>
        /// <param name="authenticationCredentials">The authentication credentials.</param>
        /// <param name="securityContext">The security context.</param>
        void Update(IAuthenticationCredentials authenticationCredentials, ISecurityContext securityContext);


        /// <summary>
        /// Retrieves the security context according to the authentication credentials.
        /// </summary>
        /// <param name="authenticationCredentials">The authentication credentials.</param>
        /// <returns>A <seealso cref="ISecurityContext"/> object.</returns>
        ISecurityContext Retrieve(IAuthenticationCredentials authenticationCredentials);
    }
}
