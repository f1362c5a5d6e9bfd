using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.Unity.Configuration;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
    /// <summary>
    /// Class that represents a Session. Every Session contains its own unity container instance that is
    /// initialized with specific configuration using SessionConfiguration object.
    /// This configuration is typically a unity configuration.
    /// </summary>
    public class Session : ServiceLocatorImplBase, ISession
    {

        #region Properties

        /// <summary>
        /// Unique Id of Session
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Session Name
        /// </summary>
        public string SessionName { get; set; }

        /// <summary>
        /// Reference Count
        /// </summary>
        internal int ReferenceCount
        {
            // Counts distinct client ids attached, not join calls.
            get
            {
                try
                {
                    syncLock.EnterReadLock();
                    return clientSessions.Count;
                }
                finally
                {
                    syncLock.ExitReadLock();
                }
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// The lock is static, so all sessions share one lock and a client change on one session
        /// blocks every other session.
        /// </summary>
        private static ReaderWriterLockSlim syncLock = new ReaderWriterLockSlim();
        private Dictionary<string, ClientDetailsHeader> clientSessions = new Dictionary<string, ClientDetailsHeader>();
        private SessionConfiguration sessionConfiguration;
        private IConfigurationAccessor accessor;
        /// <summary>
        /// Unity container
        /// </summary>
        protected IUnityContainer container;

        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="parent">Parent Container</param>
        public Session(IUnityContainer parent)
        {
            Requires.NotNull(parent, "parent");
            // Each session gets a child of the parent container, so registrations it configures do
            // not leak into the root.
            this.container = parent.CreateChildContainer();
            // Registering the child as IUnityContainer makes components resolved in the session
            // receive the session container rather than the parent.
            this.container.RegisterInstance<IUnityContainer>(this.container, new ContainerLifetimeManager());
        }

        #endregion

        #region ISession

        /// <summary>
        /// Initialize Session
        /// </summary>
        /// <param name="sessionId">Unique Session Id</param>
        /// <param name="configuration">Session Configuration</param>
        public void Initialize(string sessionId, SessionConfiguration configuration)
        {
            try
            {
                syncLock.EnterWriteLock();
                SessionId = sessionId;
                sessionConfiguration = configuration;
                // The name comes from the configuration rather than the name used to resolve this
                // session.
                SessionName = sessionConfiguration.SessionName;
                // Loads the configuration file into the child container; a missing file fails this
                // call while the lock is held and released in finally.
                this.ConfigureContainer();
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Attach Client to Session
        /// </summary>
        /// <param name="clientSessionDetails">Client Session Details</param>
        public void AttachClient(ClientDetailsHeader clientSessionDetails)
        {
            try
            {
                syncLock.EnterWriteLock();
                // Keyed by client id, so attaching the same client twice keeps the first details
                // object.
                if (!clientSessions.ContainsKey(clientSessionDetails.Id))
                {
                    clientSessions.Add(clientSessionDetails.Id, clientSessionDetails);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Detach Client from the session
        /// </summary>
        /// <param name="clientSessionDetails">Client Session Details</param>
        public void DetachClient(ClientDetailsHeader clientSessionDetails)
        {
            try
            {
                syncLock.EnterWriteLock();
                if (clientSessions.ContainsKey(clientSessionDetails.Id))
                {
                    clientSessions.Remove(clientSessionDetails.Id);
                }
            }
            finally
            {
                syncLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Get All Clients
        /// </summary>
        /// <returns>All Clients</returns>
        public ICollection<ClientDetailsHeader> GetAllClients()
        {
            var clientList = new List<ClientDetailsHeader>();
            try
            {
                syncLock.EnterWriteLock();
                // Returns copies of the headers, so callers cannot change the stored client
                // details.
                clientList.AddRange(clientSessions.Values.Select(client => new ClientDetailsHeader(client)));
            }
            finally
            {
                syncLock.ExitWriteLock();
            }

            return clientList;
        }

        #endregion

        #region Service Locator
        /// <summary>
        /// Framework Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Actual Dispose method
        /// </summary>
        /// <param name="disposing">disposing</param>
        internal void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only drops references; the child container is not disposed here, and later
                // resolves fail on the null container.
                container = null;
                sessionConfiguration = null;
            }
        }

        /// <summary>
        /// Session Configuration
        /// </summary>
        protected virtual void Configure()
        {
        }

        /// <summary>
        /// DoGetAllInstances
        /// </summary>
        /// <param name="serviceType">serviceType</param>
        /// <returns>services of Service Type serviceType</returns>
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return container.ResolveAll(serviceType);
        }

        /// <summary>
        /// DoGetInstance
        /// </summary>
        /// <param name="serviceType">serviceType</param>
        /// <param name="key">key</param>
        /// <returns>service instance of Service Type serviceType with key for name</returns>
        protected override object DoGetInstance(Type serviceType, string key)
        {
            return container.Resolve(serviceType, key);
        }

        #endregion

        #region Private Methods
        private void ConfigureContainer()
        {
            // Example: Directory "C:\cfg" and file "a.config" give "C:\cfg\a.config".
            accessor = new FileConfigurationAccessor(System.IO.Path.Combine(sessionConfiguration.Directory, sessionConfiguration.ConfigFileName));
            container.Configure(accessor);
        }
        #endregion
    }
}
