/*
 * Pairs a token with a scope Guid and holds its manager through a WeakReference, so a session does
 * not keep its manager alive. IsActive, SetActive and Delete all go through the manager. They need
 * the manager to still be alive, because SessionManager returns null once the manager has been
 * collected.
 */
namespace ALVATRO.Framework.Security
{
    using System;
    using System.IdentityModel.Tokens;

    using ToolPattern;
    using ToolPattern.Security;

    internal class SecuritySession : ISecuritySession
    {
        private WeakReference sessionManager;
        private SecurityToken _token;

        public Guid Id { get; private set; }
        public SecurityToken Token
        {
            get
            {
                return this._token;
            }
            set
            {
                // A null token is rejected, both at construction and on later replacement.
                ToolPattern.Requires.NotNull(value, "value");
                this._token = value;
            }
        }

        /// <summary>
        /// Active means this exact instance, compared by reference, is the manager's current
        /// session.
        /// </summary>
        public bool IsActive => this.SessionManager.ActiveSession == this;

        public ISecuritySessionManager SessionManager
        {
            get
            {
                if (!this.sessionManager.IsAlive)
                {
                    return null;
                }

                return (ISecuritySessionManager) this.sessionManager.Target;
            }
            private set
            {
                this.sessionManager = new WeakReference(value);
            }
        }

        public SecuritySession(ISecuritySessionManager manager, SecurityToken token, Guid scopeId)
        {
            ToolPattern.Requires.NotNull(manager, "manager");
            ToolPattern.Requires.NotNull(token, "token");

            this.SessionManager = manager;
            this.Token = token;
            // Id is the caller's scope Guid, not a newly generated one; Delete passes it to the
            // manager.
            this.Id = scopeId;
        }

        public void SetActive()
        {
            this.SessionManager.SetActiveSession(this);
        }

        public void Delete()
        {
            this.SessionManager.DeleteSession(this.Id);
        }
    }
}
