namespace ALVATRO.Framework.Security.Communication
{
    using System.IdentityModel.Tokens;

    using ToolPattern.Security;

    /// <summary>
    /// Wraps a token into the form that crosses the security service contract.
    /// </summary>
    public static class SerializableSecurityTokenExtension
    {
        public static ISecurityToken AsSerializable(this SecurityToken token)
        {
            ToolPattern.Requires.NotNull(token, "token");

            return new SerializableSecurityToken(token);
        }
    }
}
