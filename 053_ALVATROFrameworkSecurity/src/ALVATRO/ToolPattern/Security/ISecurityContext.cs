namespace ALVATRO.ToolPattern.Security
{
    using System.IdentityModel.Tokens;

    /// <summary>
    /// The security context of a signed-in user, kept by the context store under its token.
    /// </summary>
    public interface ISecurityContext
    {
        SecurityToken Token { get; }
    }
}
