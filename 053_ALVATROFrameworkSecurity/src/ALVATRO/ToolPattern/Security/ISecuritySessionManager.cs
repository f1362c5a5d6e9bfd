/*
 * Declares the store of security sessions: each session is created from a token and a scope id, is
 * looked up by index or by id, and can be renewed, deleted, made active, or bound to the calling
 * thread.
 */
namespace ALVATRO.ToolPattern.Security
{
    using System;
    using System.IdentityModel.Tokens;

    /// <summary>
    /// Keeps the security sessions, the active one and the one bound to the current thread.
    /// </summary>
    public interface ISecuritySessionManager
    {
        ISecuritySession ActiveSession { get; set; }

        ISecuritySession ThreadSession { get; }

        Int32 SessionCount { get; }

        Guid GlobalScopeId { get; }

        ISecuritySession this[Int32 index] { get; }

        ISecuritySession this[Guid id] { get; }

        ISecuritySession CreateSession(SecurityToken token, Guid scopeId);

        void RenewSession(ISecuritySession session, SecurityToken token);

        void RenewSession(Guid sessionId, SecurityToken token);

        bool DeleteSession(ISecuritySession session);

        bool DeleteSession(Guid sessionId);

        void SetActiveSession(ISecuritySession session);

        void SetActiveSession(Guid sessionId);

        /// <summary>
        /// SecuritySessionScope calls this when it is created and pairs it with
        /// DetachSessionFromThread on Dispose; that detach call names no session.
        /// </summary>
        void AttachSessionToThread(ISecuritySession session);

        void DetachSessionFromThread();
    }
}
