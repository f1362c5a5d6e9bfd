namespace ALVATRO.ToolPattern.Security
{
    /// <summary>
    /// The credentials a user logs in with; they are passed as they are to the security service and
    /// the token provider, and no member of them is read on this side.
    /// </summary>
    public interface IAuthenticationCredentials
    {
    }
}
