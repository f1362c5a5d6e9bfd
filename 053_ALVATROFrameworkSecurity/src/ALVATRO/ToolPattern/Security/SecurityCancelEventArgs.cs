namespace ALVATRO.ToolPattern.Security
{
    using System.ComponentModel;
    using System.IdentityModel.Tokens;

    /// <summary>
    /// Carries the token of a logout about to happen; a handler sets Cancel to stop it.
    /// </summary>
    public class SecurityCancelEventArgs : CancelEventArgs
    {
        public SecurityToken Token { get; private set; }

        public SecurityCancelEventArgs(SecurityToken token)
        {
            this.Token = token;
        }
    }
}
