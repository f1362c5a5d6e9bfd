/*
 * Checks a session manager's bookkeeping through xUnit facts. xUnit builds a new instance of the
 * class for each fact, so every fact gets its own manager. The facts expect one session per token
 * and scope pair. They also expect that deleting the active last session makes the previous one
 * active, that detaching or deleting the thread session restores the thread principal, and that
 * renewal swaps the token under an unchanged id. The principal captured at construction is put
 * back in Dispose, so no fact can leave its principal on the thread.
 */
using System;
using System.Security.Principal;
using System.Threading;
using ALVATRO.ToolPattern.Security;
using Xunit;

namespace ALVATRO.Framework.Security.Tests
{
    /// <summary>
    /// The session bookkeeping: one session per token and scope, the active session when sessions
    /// go, and the session bound to the thread.
    /// </summary>
    public class SessionTests : IDisposable
    {
        /// <summary>
        /// Each fact starts with its own manager, so sessions created in one fact never count in
        /// another.
        /// </summary>
        private readonly SecuritySessionManager manager = new SecuritySessionManager();
        /// <summary>
        /// Captured before any fact attaches a session; facts compare against it to check that the
        /// thread's principal came back.
        /// </summary>
        private readonly IPrincipal principal = Thread.CurrentPrincipal;

        public void Dispose()
        {
            // Runs even when an assertion failed before detaching, so later tests on this thread
            // see the original principal.
            Thread.CurrentPrincipal = this.principal;
        }

        private static GenericSecurityToken NewToken()
        {
            // Valid from now for twenty minutes, so no fact runs into an expired token while it
            // executes.
            return new GenericSecurityToken(DateTime.UtcNow, DateTime.UtcNow.AddMinutes(20));
        }

        [Fact]
        public void ATokenAndScopeHaveOneSession()
        {
            var token = NewToken();
            var scope = Guid.NewGuid();

            var first = this.manager.CreateSession(token, scope);
            // The same token and scope return the first session rather than a second one, while a
            // new scope adds one, hence a count of 2 rather than 3.
            var again = this.manager.CreateSession(token, scope);
            var otherScope = this.manager.CreateSession(token, Guid.NewGuid());

            Assert.Same(first, again);
            Assert.NotSame(first, otherScope);
            Assert.Equal(2, this.manager.SessionCount);
        }

        [Fact]
        public void DeletingTheActiveLastSessionMakesThePreviousOneActive()
        {
            var first = this.manager.CreateSession(NewToken(), Guid.NewGuid());
            var second = this.manager.CreateSession(NewToken(), Guid.NewGuid());
            // The last session is made active explicitly, so the deletion below removes the active
            // last one.
            second.SetActive();

            Assert.True(this.manager.DeleteSession(second.Id));

            // With only first and second present, deleting the active second leaves first as the
            // previous session, and the fact expects it to become active.
            Assert.Same(first, this.manager.ActiveSession);
            Assert.True(first.IsActive);
        }

        [Fact]
        public void DeletingASessionBeforeTheActiveOneKeepsItActive()
        {
            var first = this.manager.CreateSession(NewToken(), Guid.NewGuid());
            var second = this.manager.CreateSession(NewToken(), Guid.NewGuid());
            var third = this.manager.CreateSession(NewToken(), Guid.NewGuid());
            second.SetActive();

            // Deleted through the session itself; the active session sits after it, so the fact
            // expects activity to stay where it is and the indexer to give null for the deleted
            // id.
            first.Delete();

            Assert.Same(second, this.manager.ActiveSession);
            Assert.Null(this.manager[first.Id]);
            Assert.Equal(2, this.manager.SessionCount);
        }

        [Fact]
        public void SessionAttachedToTheThreadIsItsThreadSessionUntilDetached()
        {
            var session = this.manager.CreateSession(NewToken(), Guid.NewGuid());

            this.manager.AttachSessionToThread(session);
            Assert.Same(session, this.manager.ThreadSession);

            this.manager.DetachSessionFromThread();
            Assert.Null(this.manager.ThreadSession);
            // Detaching must also put back the principal the thread had before attaching.
            Assert.Same(this.principal, Thread.CurrentPrincipal);
        }

        [Fact]
        public void DeletingTheThreadSessionDetachesTheThread()
        {
            var session = this.manager.CreateSession(NewToken(), Guid.NewGuid());
            this.manager.AttachSessionToThread(session);

            // Deleted by session object rather than by id; this alone is expected to detach the
            // thread.
            this.manager.DeleteSession(session);

            Assert.Null(this.manager.ThreadSession);
            Assert.Same(this.principal, Thread.CurrentPrincipal);
        }

        [Fact]
        public void RenewingASessionGivesItTheNewTokenUnderTheSameId()
        {
            var session = this.manager.CreateSession(NewToken(), Guid.NewGuid());
            var renewed = NewToken();

            this.manager.RenewSession(session.Id, renewed);

            // The lookup by the old id must find the new token, so renewal replaces the token in
            // place instead of creating a session.
            Assert.Same(renewed, this.manager[session.Id].Token);
        }

        [Fact]
        public void ANewTokenForAScopeKeepsOneSessionUnderThatId()
        {
            var scope = Guid.NewGuid();
            this.manager.CreateSession(NewToken(), scope);
            var relogin = NewToken();

            // A second create for the same scope with a new token is expected to keep a single
            // session, found by the scope value through the indexer and holding the new token.
            this.manager.CreateSession(relogin, scope);

            Assert.Equal(1, this.manager.SessionCount);
            Assert.Same(relogin, this.manager[scope].Token);
        }
    }
}
