/*
 * Keeps an in-memory list of security sessions keyed by scope id, tracks which one is active, and
 * links sessions to threads through the thread principal. Most reads and writes go through a
 * ReaderWriterLockSlim. Lookups take the read lock. Changes to the list, the active index and the
 * thread principal take the write lock. The active session is stored as an index into the list, so
 * DeleteSession must shift that index whenever an earlier entry is removed. AttachSessionToThread
 * wraps the current principal in a SecurityPrincipal carrying the session id. That id is what
 * GetThreadSession, ThreadSession and the client message inspector read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Security.Principal;
using System.IdentityModel.Tokens;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Security;
using Requires = ALVATRO.ToolPattern.Requires;

namespace ALVATRO.Framework.Security
{
    public class SecuritySessionManager : ISecuritySessionManager, IDisposable
    {
        #region Fields

        /// <summary>
        /// Sessions are unique by Id: CreateSession reuses an existing entry with the same scope id
        /// instead of adding a second one.
        /// </summary>
        private readonly IList<ISecuritySession> sessions = new List<ISecuritySession>();
        private readonly ReaderWriterLockSlim instanceLock = new ReaderWriterLockSlim();
        /// <summary>
        /// A random id generated once per instance in the constructor and only read afterwards.
        /// </summary>
        private Guid globalScopeId;
        /// <summary>
        /// Index into sessions, or -1 when there is no active session; it must be kept in step with
        /// removals from the list.
        /// </summary>
        private int activeSessionIndex = -1;

        #endregion

        #region Properties

        /// <summary>
        /// Gets / sets the active security session
        /// </summary>
        public ISecuritySession ActiveSession
        {
            get
            {
                instanceLock.EnterReadLock();
                try
                {
                    // Returns null both when the list is empty and when no session was ever made
                    // active.
                    if (sessions.Count == 0 || activeSessionIndex == -1)
                    {
                        return null;
                    }
                    return sessions[activeSessionIndex];
                }
                finally
                {
                    instanceLock.ExitReadLock();
                }
            }
            set
            {
                SetActiveSession(value);
            }
        }

        /// <summary>
        /// Gets the session attached to the current thread. 
        /// </summary>
        public ISecuritySession ThreadSession
        {
            // Only the read lock is taken here, because GetThreadSession only reads the list and
            // the thread principal.
            get
            {
                instanceLock.EnterReadLock();
                try
                {
                    return GetThreadSession();
                }
                finally
                {
                    instanceLock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Gets the amount of active sessions
        /// </summary>
        public Int32 SessionCount
        {
            get
            {
                // Reads the count without taking the lock.
                return sessions.Count;
            }
        }

        /// <summary>
        /// Gets the guid of the global security scope. 
        /// </summary>
        public Guid GlobalScopeId
        {
            get
            {
                return globalScopeId;
            }
        }

        /// <summary>
        /// Gets the security session at the specified index. 
        /// </summary>
        public ISecuritySession this[Int32 index]
        {
            get
            {
                instanceLock.EnterReadLock();
                try
                {
                    // Throws ArgumentOutOfRangeException for an index outside 0 to SessionCount -
                    // 1.
                    return sessions[index];
                }
                finally
                {
                    instanceLock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Gets the security session with the specified identifier. 
        /// </summary>
        public ISecuritySession this[Guid id]
        {
            get
            {
                instanceLock.EnterReadLock();
                try
                {
                    // Returns null for an unknown id rather than throwing.
                    return sessions.FirstOrDefault(s => s.Id.Equals(id));
                }
                finally
                {
                    instanceLock.ExitReadLock();
                }
            }
        }
        
        #endregion

        #region Constructor

        public SecuritySessionManager()
        {
            globalScopeId = Guid.NewGuid();
        }
        #endregion

        #region CreateSession

        public ISecuritySession CreateSession(SecurityToken token, Guid scopeId)
        {
            // Only token is checked; any scopeId, Guid.Empty included, is accepted as a key.
            Requires.NotNull(token, "token");

            ISecuritySession session = null;

            // Is there an existing session available with the given token?
            instanceLock.EnterReadLock();
            try
            {
                // The fast path under the read lock: the same token id in the same scope means the
                // existing session is returned unchanged.
                session = sessions.FirstOrDefault(s => s.Token.Id.Equals(token.Id) && s.Id.Equals(scopeId));
            }
            finally
            {
                instanceLock.ExitReadLock();
            }

            instanceLock.EnterWriteLock();
            try
            {
                // Otherwise the scope id decides the outcome. An unknown scope gets a new session
                // appended at the end, leaving activeSessionIndex valid. A known scope keeps its
                // session object and only has its token replaced.
                if (session == null)
                {
                    session = sessions.FirstOrDefault(s => s.Id.Equals(scopeId));
                    if (session == null)
                    {
                        session = new SecuritySession(this, token, scopeId);
                        sessions.Add(session);
                    }
                    else
                    {
                        session.Token = token;
                    }
                }
                return session;
            }
            finally
            {
                instanceLock.ExitWriteLock();
            }
        }

        #endregion

        #region RenewSession

        public void RenewSession(ISecuritySession session, SecurityToken token)
        {
            Requires.NotNull(session, "session");

            RenewSession(session.Id, token);
        }

        public void RenewSession(Guid sessionId, SecurityToken token)
        {
            Requires.NotNull(token, "token");

            // The indexer returns null for an unknown id, so renewing a session that does not
            // exist throws NullReferenceException here.
            this[sessionId].Token = token;
        }
        #endregion

        #region DeleteSession

        public bool DeleteSession(ISecuritySession session)
        {
            Requires.NotNull(session, "session");

            return DeleteSession(session.Id);
        }

        public bool DeleteSession(Guid sessionId)
        {
            ISecuritySession session = null;

            instanceLock.EnterReadLock();
            try
            {
                session = sessions.FirstOrDefault(s => s.Id.Equals(sessionId));
                if (session == null)
                {
                    // An unknown id returns false without ever taking the write lock.
                    return false;
                }
            }
            finally
            {
                instanceLock.ExitReadLock();
            }

            instanceLock.EnterWriteLock();
            try
            {
                // Detach thread from security scope is required (if so)
                if (GetThreadSession() == session)
                {
                    // Deleting the session the current thread is attached to also unwraps the
                    // thread principal, so GetThreadSession no longer finds it.
                    InternalDetachSessionFromThread();
                }

                // Retreive index of scope to delete
                int sessionPosition = sessions.IndexOf(session);
                // Guards against the session having been removed between releasing the read lock
                // and acquiring the write lock.
                if (sessionPosition == -1)
                {
                    return false;
                }

                // Example with sessions [A, B, C]. If B (index 1) is active and deleted, the index
                // stays 1 and C becomes active. If C (index 2) is active and deleted, Count 3 <=
                // 3, so the index drops to 1 and B becomes active. If only A exists and is active,
                // the index drops to -1.
                if (sessionPosition == activeSessionIndex)
                {
                    // The following session moves into the removed position
                    if (sessions.Count <= activeSessionIndex + 1)
                    {
                        activeSessionIndex--;
                    }
                }
                else if (sessionPosition < activeSessionIndex)
                {
                    // Deleting A while C at index 2 is active moves C to index 1, so the index
                    // follows it.
                    activeSessionIndex--;
                }
                
                // Remove security scope from list
                sessions.RemoveAt(sessionPosition);
                return true;
            }
            finally
            {
                instanceLock.ExitWriteLock();
            }
        }
        #endregion

        #region SetActiveSession

        /// <summary>
        /// Sets the active session to the given session
        /// </summary>
        public void SetActiveSession(ISecuritySession session)
        {
            // Clearing the active session resets the index directly, without taking the lock.
            if (session == null)
            {
                activeSessionIndex = -1;
                return;
            }
            SetActiveSession(session.Id);
        }

        /// <summary>
        /// Sets the active session to a session with the given id
        /// </summary>
        public void SetActiveSession(Guid sessionId)
        {
            // The lookup takes and releases the read lock before the write lock is requested;
            // ReaderWriterLockSlim does not allow upgrading a held read lock by default.
            ISecuritySession session = this[sessionId];

            instanceLock.EnterWriteLock();
            try
            {
                // An unknown id leaves the current active session as it was.
                if (session != null)
                {
                    activeSessionIndex = sessions.IndexOf(session);
                }
            }
            finally
            {
                instanceLock.ExitWriteLock();
            }
        }
        #endregion

        #region Thread principals

        /// <summary>
        /// Gets the session attached to the current thread. 
        /// </summary>
        /// <returns>A session attached to the current thread</returns>
        private ISecuritySession GetThreadSession()
        {
            // Callers must already hold the instance lock, since the list is read here without
            // locking.
            ISecuritySession threadSession = null;

            // Get session guid stored in principal
            IPrincipal principal = Thread.CurrentPrincipal;
            // Threads whose principal is not a SecurityPrincipal have no session, and null is
            // returned.
            if (principal is SecurityPrincipal)
            {
                SecurityPrincipal securityPrincipal = principal as SecurityPrincipal;

                // Get session having the given guid
                threadSession = sessions.FirstOrDefault(s => s.Id.Equals(securityPrincipal.ScopeId));
            }
            return threadSession;
        }

        /// <summary>
        /// Attaches the current thread to the given security session
        /// </summary>
        public void AttachSessionToThread(ISecuritySession session)
        {
            instanceLock.EnterWriteLock();
            try
            {
                InternalAttachSessionToThread(session);
            }
            finally
            {
                instanceLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Attaches the current thread to the given security session
        /// </summary>
        private void InternalAttachSessionToThread(ISecuritySession session)
        {
            // Wraps the existing principal rather than replacing it, so detaching can restore it.
            // Attaching twice nests two wrappers, and one detach removes only the outer one.
            Thread.CurrentPrincipal = new SecurityPrincipal(Thread.CurrentPrincipal, session.Id);
        }

        /// <summary>
        /// Detaches the current thread from its security session
        /// </summary>
        public void DetachSessionFromThread()
        {
            instanceLock.EnterWriteLock();
            try
            {
                InternalDetachSessionFromThread();
            }
            finally
            {
                instanceLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Detaches the current thread from its security session
        /// </summary>
        private void InternalDetachSessionFromThread()
        {            
            IPrincipal principal = Thread.CurrentPrincipal;
            if (principal is SecurityPrincipal)
            {
                // Unwraps exactly one level; a principal that is not a SecurityPrincipal is put
                // back unchanged.
                principal = (principal as SecurityPrincipal).Principal;
            }
            Thread.CurrentPrincipal = principal;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases all resources used by the SecuritySessionManager. 
        /// </summary>
        public void Dispose()
        {
            instanceLock.EnterWriteLock();
            try
            {
                // Only the calling thread's principal is restored; other threads attached to
                // sessions keep their SecurityPrincipal.
                InternalDetachSessionFromThread();
                // Goes through SetActiveSession(null), which takes no lock, so it can run while
                // the write lock is held.
                ActiveSession = null;
                // The lock itself is not disposed, so the manager stays usable after Dispose and
                // simply starts with an empty list.
                sessions.Clear();
            }
            finally
            {
                instanceLock.ExitWriteLock();
            }
        }
        #endregion
    }
}
