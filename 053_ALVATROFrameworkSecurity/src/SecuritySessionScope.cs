namespace ALVATRO.Framework.Security
{
    using System;
    using ToolPattern.Security;

    /// <summary>
    /// Binds a session to the current thread for the life of the scope: the thread's principal
    /// carries the session's scope id until the scope is disposed.
    /// </summary>
    public class SecuritySessionScope : IDisposable
    {
        private readonly ISecuritySession session;

        public SecuritySessionScope(ISecuritySession session)
        {
            ToolPattern.Requires.NotNull(session, "session");

            this.session = session;
            this.session.SessionManager.AttachSessionToThread(session);
        }

        public void Dispose()
        {
            this.session.SessionManager.DetachSessionFromThread();
        }
    }
}
