using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Threading;
using CommonServiceLocator;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
    /// <summary>
    /// Static Class to manage Session
    /// </summary>
    public static class SessionManager
    {
        #region Private Members

        /// <summary>
        /// All sessions live for the process lifetime until RemoveAllSessions; access is guarded by
        /// syncLock.
        /// </summary>
        private static List<SessionDetails> sessions = new List<SessionDetails>();

        private static Dictionary<string, SessionConfiguration> sessionConfigurations = new Dictionary<string, SessionConfiguration>();

        private static IUnityContainer rootContainer;

        private static IServiceLocator serviceLocator;

        /// <summary>
        /// The lock is not recursive, so methods call CheckInitialized before entering it rather
        /// than while holding it.
        /// </summary>
        private static ReaderWriterLockSlim syncLock = new ReaderWriterLockSlim();

        private static bool initialized;

        #endregion

        #region Properties

        /// <summary>
        /// Session Configuration
        /// </summary>
        public static ICollection<SessionConfiguration> SessionConfigurations
        {
            get
            {
                ICollection<SessionConfiguration> configurations = null;
                try
                {
                    syncLock.EnterReadLock();
                    // Returns a snapshot copy, so callers can enumerate without holding the lock.
                    configurations = sessionConfigurations.Values.ToList();
                }
                finally
                {
                    syncLock.ExitReadLock();
                }

                return configurations;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// SessionManger to initialize with the root container
        /// </summary>
        /// <param name="container">root unity container</param>
        public static void Initialize(IUnityContainer container)
        {
            Requires.NotNull(container, "container");

            try
            {
                syncLock.EnterWriteLock();
                // A second Initialize is ignored, keeping the first container even if a different
                // one is passed.
                if (initialized)
                {
                    return;
                }

                rootContainer = container;
                // The root container must have IServiceLocator registered, or this resolve fails
                // and initialization stays unset.
                serviceLocator = rootContainer.Resolve<IServiceLocator>();
                initialized = true;
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Create Session of name
        /// </summary>
        /// <param name="sessionName">session name</param>
        /// <param name="sessionId">session Id</param>
        /// <returns>An initial session is constructed and returned</returns>
        public static Session CreateSession(string sessionName, string sessionId)
        {
            Session session = null;
            Requires.NotNull(sessionName, "sessionName");
            Requires.NotNull(sessionId, "sessionId");
            try
            {
                CheckInitialized();

                syncLock.EnterWriteLock();
                // Lookup is by both name and id, so equal ids under different session names create
                // separate sessions.
                var sessionDetails = sessions.Where(details => details.SessionName == sessionName && details.SessionId == sessionId);
                if (sessionDetails.Count() != 0)
                {
                    session = sessionDetails.First().Session;
                    return session;
                }

                var sessionConfiguration = GetSessionConfiguration(sessionName);
                // Session instances are resolved by name, so each session name needs a named
                // Session registration.
                session = serviceLocator.GetInstance<Session>(sessionName);
                // If no configuration was added for this name, the configuration is null and
                // Initialize reads its SessionName, so a configuration must be registered first.
                session.Initialize(sessionId, sessionConfiguration);
                var resultSession = new SessionDetails(session.SessionId, session.SessionName, session);
                sessions.Add(resultSession);
            }
            finally
            {
                // The check is needed because the write lock is not yet held if CheckInitialized
                // throws.
                if (syncLock.IsWriteLockHeld)
                {
                    syncLock.ExitWriteLock();
                }
            }

            return session;
        }

        /// <summary>
        /// Join Session
        /// </summary>
        /// <param name="sessionId">SessionId</param>
        /// <param name="clientDetails">
        /// Details of Client.If Client Details are not provided, SessionManager will look for
        /// WCF/Framework implementations of client details.
        /// If SessionManager is not able to get Client details from WCF/Framework implementation
        /// it will throw exception.
        /// </param>
        public static bool JoinSession(string sessionId, ClientDetailsHeader clientDetails = null)
        {
            Requires.NotNull(sessionId, "sessionId");
            try
            {
                // Client details are looked up before the lock is taken, so a missing WCF context
                // throws without touching the registry.
                if (clientDetails == null)
                {
                    clientDetails = ClientDetailsHeader.GetClientDetailsHeader();
                    if (clientDetails == null)
                    {
                        throw new Exception(Messages.InvalidContextForCollaborativeSession);
                    }
                }

                CheckInitialized();
                syncLock.EnterWriteLock();
                // Matching here is by id only; if two session names share an id, the first added
                // wins.
                var sessionDetails = sessions.Where(details => details.SessionId == sessionId);
                if (sessionDetails.Count() != 0)
                {
                    var session = sessionDetails.First().Session;
                    session.AttachClient(clientDetails);
                    // Returns false only when no session has this id; joining twice with the same
                    // client id is a no-op but still returns true.
                    return true;
                }

            }
            finally
            {
                if (syncLock.IsWriteLockHeld)
                {
                    syncLock.ExitWriteLock();
                }
            }
            return false;
        }

        /// <summary>
        /// LeaveSession
        /// </summary>
        /// <param name="sessionId">sessionId</param>
        /// <param name="clientDetails">
        /// Details of Client.If Client Details are not provided, SessionManager will look for
        /// WCF/Framework implementations of client details.
        /// If SessionManager is not able to get Client details from WCF/Framework implementation
        /// it will throw exception.
        /// </param>
        public static void LeaveSession(string sessionId, ClientDetailsHeader clientDetails = null)
        {
            Requires.NotNull(sessionId, "sessionId");
            // Unlike JoinSession, initialization is checked before client details are looked up.
            CheckInitialized();

            try
            {
                if (clientDetails == null)
                {
                    clientDetails = ClientDetailsHeader.GetClientDetailsHeader();
                    if (clientDetails == null)
                    {
                        throw new Exception(Messages.InvalidContextForCollaborativeSession);
                    }
                }

                syncLock.EnterWriteLock();
                var sessionDetails = sessions.Where(se => se.SessionId == sessionId);
                // An unknown session id is silently ignored.
                if (sessionDetails.Count() != 0)
                {
                    var session = sessionDetails.First().Session;
                    session.DetachClient(clientDetails);
                }

            }
            finally
            {
                if (syncLock.IsWriteLockHeld)
                {
                    syncLock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Get Session of SessionId. If Session of sessionId does not exist, Null is returned
        /// </summary>
        /// <param name="sessionId">session Id</param>
        /// <returns>matching session</returns>
        public static Session GetSession(string sessionId)
        {
            Session session = null;
            Requires.NotNull(sessionId, "sessionId");
            CheckInitialized();
            try
            {
                // A write lock is used for a read, so lookups are serialised against each other
                // too.
                syncLock.EnterWriteLock();
                var sessionDetails = sessions.Where(se => se.SessionId == sessionId);
                if (sessionDetails.Count() != 0)
                {
                    session = sessionDetails.First().Session;
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }

            return session;
        }

        /// <summary>
        /// Get All Sessions
        /// </summary>
        /// <returns>All Sessions</returns>
        public static ICollection<Session> GetAllSessions()
        {
            List<Session> allSessions = null;
            CheckInitialized();
            try
            {
                syncLock.EnterWriteLock();
                // Returns a new list, but the Session objects in it are the live shared instances.
                allSessions = sessions.Select(details => details.Session).ToList();
            }
            finally
            {
                syncLock.ExitWriteLock();
            }

            return allSessions;
        }

        /// <summary>
        /// Method to remove All Sessions
        /// </summary>
        public static void RemoveAllSessions()
        {
            try
            {
                syncLock.EnterWriteLock();
                // ReferenceCount takes each session's read lock while the manager's write lock is
                // held; this is a different lock, so no recursion error.
                var activeSessions = sessions.Where(details => details.Session.ReferenceCount > 0);
                if (activeSessions.Count() > 0)
                {
                    // All-or-nothing: if any session still has clients, none are removed.
                    throw new Exception(Messages.ActiveSessionsAvailable);
                }

                sessions.RemoveAll(details => details.Session.ReferenceCount == 0);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Method to add session configuration into SessionManager
        /// </summary>
        /// <param name="sessionConfiguration">Session Configuration</param>
        internal static void AddSessionConfiguration(SessionConfiguration sessionConfiguration)
        {
            try
            {
                syncLock.EnterWriteLock();
                // First configuration for a name wins; later ones with the same name are dropped
                // without error.
                if (!sessionConfigurations.ContainsKey(sessionConfiguration.SessionName))
                {
                    sessionConfigurations.Add(sessionConfiguration.SessionName, sessionConfiguration);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Internal method get the sessionConfiguration of the session
        /// </summary>
        /// <param name="sessionName">SessionName</param>
        /// <returns>SessionConfiguration for session of SessionName. This is null if no configuration is added to SessionManager
        /// for session of SessionName</returns>
        private static SessionConfiguration GetSessionConfiguration(string sessionName)
        {
            SessionConfiguration sessionConfiguration = null;
            // Called only under the write lock taken by CreateSession.
            if (sessionConfigurations.ContainsKey(sessionName))
            {
                sessionConfiguration = sessionConfigurations[sessionName];
            }

            return sessionConfiguration;
        }

        private static void CheckInitialized()
        {
            try
            {
                // Must not be called while syncLock is held, since the non-recursive lock would
                // throw on re-entry.
                syncLock.EnterWriteLock();
                if (!initialized)
                {
                    throw new Exception(Messages.SessionManagerInvalidConfiguration);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        #endregion
    }
}
