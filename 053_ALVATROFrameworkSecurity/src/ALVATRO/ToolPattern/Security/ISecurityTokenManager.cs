namespace ALVATRO.ToolPattern.Security
{
    using System.IdentityModel.Selectors;
    using System.IdentityModel.Tokens;

    /// <summary>
    /// The token manager of the security service: initialized with the login credentials, it gives
    /// the serializer that writes and reads tokens.
    /// </summary>
    public interface ISecurityTokenManager
    {
        void Initialize(IAuthenticationCredentials credentials);

        SecurityTokenSerializer CreateSecurityTokenSerializer(SecurityTokenVersion version);
    }
}
