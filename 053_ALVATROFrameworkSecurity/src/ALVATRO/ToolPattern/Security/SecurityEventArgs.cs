namespace ALVATRO.ToolPattern.Security
{
    using System;
    using System.IdentityModel.Tokens;

    /// <summary>
    /// Carries the token of a login, logout or token event.
    /// </summary>
    public class SecurityEventArgs : EventArgs
    {
        public SecurityToken Token { get; private set; }

        public SecurityEventArgs(SecurityToken token)
        {
            this.Token = token;
        }
    }
}
