namespace ALVATRO.ToolPattern.Security
{
    using System.IdentityModel.Tokens;

    /// <summary>
    /// A security token in a form that can cross the security service contract; Value gives the
    /// token itself.
    /// </summary>
    public interface ISecurityToken
    {
        SecurityToken Value { get; }
    }
}
