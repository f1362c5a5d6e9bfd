using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern.ServiceManagement.Collaboration;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
    /// <summary>
    /// Base class for all client proxies to inherit from.
    /// </summary>
    /// <typeparam name="TContract">Type of service contract exposed by the proxy.</typeparam>
    public abstract class ServiceProxyBase<TContract> : IDisposable
    {
        /// <summary>
        /// Key into call context where header is passed to clients.
        /// </summary>
        private static string headerName = "ClientDetails";

        /// <summary>
        /// Service locator instance used when client is housed in same process.
        /// </summary>
        protected IServiceLocator serviceLocator;

        /// <summary>
        /// Event raised when the underlying channel has faulted.
        /// </summary>
        public event EventHandler Faulted;

        #region Properties

        /// <summary>
        /// Channel factory for the proxy.
        /// </summary>
        protected abstract ChannelFactory<TContract> ChannelFactory { get; set; }

        /// <summary>
        /// Identifier for the client passed along in header.
        /// </summary>
        public string ClientId { get; set; }
        
        /// <summary>
        /// Toggle for whether to include a client header when proxy is creates call channels.
        /// </summary>
        public bool IncludeClientHeader { get; set; }

        /// <summary>
        /// The call channel (local or remote).
        /// </summary>
        public TContract ServiceContract { get; protected set; }

        /// <summary>
        /// Toggle indicating whether service is remote or not.
        /// </summary>
        protected bool RemoteMode { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Based on mode, create a new service channel.
        /// </summary>
        protected void CreateChannel()
        {
            // Local mode resolves the contract from the service locator, so no channel factory is
            // built or used on this path.
            if (!RemoteMode)
            {
                // Local mode cannot work without a locator, so this throws rather than leaving
                // ServiceContract unset.
                if (serviceLocator == null)
                    throw new Exception(Messages.InvalidProxyConfigurationForLocal);

                // Create header and pass along in call context per call.
                if (IncludeClientHeader)
                    System.Runtime.Remoting.Messaging.CallContext.LogicalSetData(headerName, new ClientDetailsHeader(ClientId));

                // No Faulted handler is attached on this path, so automatic rebuilding applies
                // only to remote channels.
                ServiceContract = serviceLocator.GetInstance<TContract>();
            }
            else
            {
                // If client header is included, use endpoint behaviour to add header to messages.
                if (IncludeClientHeader)
                {
                    // Looking up the existing behaviour first means a reused factory keeps a
                    // single header behaviour, because the Behaviors collection is keyed by type
                    // and rejects a second instance of the same type.
                    var clientHeaderBehaviour = ChannelFactory.Endpoint.Behaviors.Find<ClientHeaderBehaviour>();

                    if (clientHeaderBehaviour == null)
                    {
                        clientHeaderBehaviour = new ClientHeaderBehaviour(new ClientDetailsHeader(ClientId));
                        ChannelFactory.Endpoint.Behaviors.Add(clientHeaderBehaviour);
                    }
                    else
                    {
                        // The header is replaced so that a changed ClientId is sent on calls
                        // through the next channel.
                        clientHeaderBehaviour.ClientHeader = new ClientDetailsHeader(ClientId);
                    }
                }

                // The header behaviour must be added before this call, because the factory applies
                // endpoint behaviours when it opens.
                ServiceContract = ChannelFactory.CreateChannel();
                var communicationObject = ServiceContract as ICommunicationObject;
                if (communicationObject != null)
                {
                    // A fault raises Faulted and then rebuilds the channel through
                    // RecreateChannel.
                    communicationObject.Faulted += OnChannelFaulted;
                }
            }
        }

        /// <summary>
        /// Dispose object implementation
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // When called from the finalizer (disposing false), nothing is released.
            if (disposing)
            {
                // For channel factory close on ICommunicationObject so we can try abort on certain exceptions
                // that might occur in the process.
                if (ServiceContract != null)
                {
                    // Unhooking the handler stops a discarded channel from triggering a rebuild of
                    // this proxy later.
                    var communicationObject = ServiceContract as ICommunicationObject;
                    if (communicationObject != null)
                    {
                        communicationObject.Faulted -= OnChannelFaulted;
                    }
                }

                if (ChannelFactory != null)
                {
                    try
                    {
                        // Closing can throw on a faulted, broken or slow factory, so those exception
                        // types fall back to Abort.
                        ChannelFactory.Close();
                    }
                    catch (CommunicationObjectFaultedException)
                    {
                        ChannelFactory.Abort();
                    }
                    catch (CommunicationException)
                    {
                        ChannelFactory.Abort();
                    }
                    catch (TimeoutException)
                    {
                        ChannelFactory.Abort();
                    }

                    // With the factory cleared, a repeated Dispose skips this block and Open has
                    // to build a new factory.
                    ChannelFactory = null;
                }
            }
        }

        /// <summary>
        /// Switch proxy instance to a local mode of operation, where endpoint is not used
        /// and calls are instead sent directly to local assemblies. Useful for cases where 
        /// application wants to flip between local or remote modes of operation.
        /// </summary>
        protected void SwitchToLocal()
        {
            // If the proxy is already local, this returns without tearing anything down.
            if (!RemoteMode)
                return;

            // The flag must change before the rebuild, because CreateChannel and Open both branch
            // on RemoteMode.
            RemoteMode = false;

            // RecreateChannel may dispose again, but that is harmless because ChannelFactory is
            // already null.
            Dispose(true);
            RecreateChannel();
        }

        /// <summary>
        /// Switch proxy instance to a remote mode of operation, where endpoint is used
        /// and calls are instead sent to remote services. 
        /// Useful for cases where application wants to flip between local or remote modes 
        /// of operation.
        /// </summary>
        protected void SwitchToRemote()
        {
            if (RemoteMode)
                return;

            RemoteMode = true;

            Dispose(true);
            RecreateChannel();
        }

        /// <summary>
        /// Dispose object implementation
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer would only call Dispose(false), which does nothing, so it is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called when channel faults.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChannelFaulted(object sender, EventArgs e)
        {
            // Subscribers are notified before the rebuild, so they receive the faulted channel as
            // the sender.
            Event.Raise(Faulted, sender, e);
            RecreateChannel();
        }

        /// <summary>
        /// This only calls Dispose(false), which releases nothing.
        /// </summary>
        ~ServiceProxyBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Implementations tear down the current factory and build a new channel in the current
        /// mode.
        /// </summary>
        protected abstract void RecreateChannel();

        #endregion Methods
    }
}
