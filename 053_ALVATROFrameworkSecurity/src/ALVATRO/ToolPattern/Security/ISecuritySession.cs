namespace ALVATRO.ToolPattern.Security
{
    using System;
    using System.IdentityModel.Tokens;

    /// <summary>
    /// A token held for one scope; the session id is the scope id.
    /// </summary>
    public interface ISecuritySession
    {
        Guid Id { get; }

        SecurityToken Token { get; set; }

        bool IsActive { get; }

        ISecuritySessionManager SessionManager { get; }

        void SetActive();

        void Delete();
    }
}
