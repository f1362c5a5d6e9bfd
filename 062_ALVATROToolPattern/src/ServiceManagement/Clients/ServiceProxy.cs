using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using CommonServiceLocator;
using ALVATRO.ToolPattern.ServiceManagement.Collaboration.Configuration;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.ServiceManagement.Collaboration;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	/// <summary>
	/// Base for all client proxies to inherit from. Responsible for setting up both local and remote proxy invocations
	/// and ensuring all clients can initialize and use service mesh in same manner.
	/// </summary>
	/// <typeparam name="TContract">Type of contract to proxy.</typeparam>
	public class ServiceProxy<TContract> : ServiceProxyBase<TContract>       
    {
        private string endpointName;
        private Binding binding;
        private string address;

        /// <summary>
        /// Protected constructor used by derived types only who want to perform full
        /// initialization of fields prior to proxy being instantiated.
        /// </summary>
        protected ServiceProxy()
        {
            // This constructor leaves the client header off and does not open; the derived type
            // sets the fields and calls Open.
            IncludeClientHeader = false;
            RemoteMode = true;
        }

        /// <summary>
        /// Initializes an instance of a proxy, using a configured endpoint name. Channel factory is
        /// configured and a channel is instantiated.
        /// </summary>
        /// <param name="endpointName">Name of fully configured endpoint used to host service at configured location.</param>
        /// <param name="clientId">Identifier for client initiating calls.</param>
        public ServiceProxy(string endpointName, string clientId)
        {
            // When a non-empty endpoint name is set, Open uses it instead of Binding and Address.
            this.EndpointName = endpointName;
            this.ClientId = clientId;
            IncludeClientHeader = true;
            RemoteMode = true;

            // Open runs last, so every field it reads is already assigned.
            Open();
        }

        /// <summary>
        /// Initializes an instance of a proxy, using a configured endpoint name. Channel factory is
        /// configured and a channel is instantiated.
        /// </summary>
        /// <param name="endpointName">Name of fully configured endpoint used to host service at configured location.</param>
        /// <param name="clientId">Identifier for client initiating calls.</param>
        /// <param name="serviceLocator">Service locator instance used for local invocation of proxy.</param>
        public ServiceProxy(string endpointName, string clientId, IServiceLocator serviceLocator)
        {
            this.EndpointName = endpointName;
            this.ClientId = clientId;
            // The locator is used only once the proxy is switched to local mode; construction
            // still opens a remote channel.
            this.serviceLocator = serviceLocator;
            IncludeClientHeader = true;
            RemoteMode = true;

            Open();
        }

        /// <summary>
        /// Initializes an instance of a proxy, using a binding and address defintion. Channel factory is
        /// configured and a channel is instantiated.
        /// </summary>
        /// <param name="binding">Binding configuration for hosting service, defined in code.</param>
        /// <param name="address">Full address for where service is to be hosted.</param>
        /// <param name="clientId">Identifier for client initiating calls.</param>
        public ServiceProxy(Binding binding, string address, string clientId)
        {
            // EndpointName stays null, so Open takes the binding-and-address path.
            this.Binding = binding;
            this.Address = address;
            this.ClientId = clientId;
            IncludeClientHeader = true;
            RemoteMode = true;

            Open();
        }

        /// <summary>
        /// Name of endpoint used to host service.
        /// </summary>
        protected string EndpointName
        {
            get { return endpointName; }
            set { endpointName = value; }
        }

        /// <summary>
        /// Binding definition used to host service.
        /// </summary>
        protected Binding Binding
        {
            get { return binding; }
            set { binding = value; }
        }

        /// <summary>
        /// Address at which service is hosted.
        /// </summary>
        protected string Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// Channel factory used to create call channels.
        /// </summary>
        protected override ChannelFactory<TContract> ChannelFactory { get; set; }
        
        /// <summary>
        /// Creates a new channel factory, using configured endpoint name.
        /// </summary>
        /// <param name="endpointName">Name of endpoint to use.</param>
        protected void CreateChannelFactory(string endpointName)
        {
            Requires.NotNullOrEmpty(endpointName, "endpointName");
            
            // The name must match a client endpoint in configuration for TContract; an unknown
            // name fails here.
            ChannelFactory = new ChannelFactory<TContract>(endpointName);
        }

        /// <summary>
        /// Creates a new channel factory, using binding defintion and address to host at.
        /// </summary>
        /// <param name="binding">Binding definition.</param>
        /// <param name="address">Address to host service at.</param>
        protected void CreateChannelFactory(Binding binding, string address)
        {
            Requires.NotNull(binding, "binding");
            Requires.NotNullOrEmpty(address, "address");

            ChannelFactory = new ChannelFactory<TContract>(binding, address);
        }

        protected override void RecreateChannel()
        {
            // Dispose clears ChannelFactory and unhooks the fault handler, so Open starts from a
            // fresh factory.
            Dispose(true);
            Open();
        }

        /// <summary>
        /// Determines which local or remote proxy can be instantiated.
        /// </summary>
        protected void Open()
        {
            // In local mode no factory is created, and ChannelFactory stays null.
            if (!RemoteMode)
            {
                CreateChannel();
            }
            else
            {
                // If both an endpoint name and a binding are set, the endpoint name wins.
                if (!string.IsNullOrEmpty(EndpointName))
                {
                    CreateChannelFactory(EndpointName);
                    CreateChannel();
                }
                else
                {
                    // If neither a name nor a binding and address were given, the Requires checks
                    // throw here.
                    CreateChannelFactory(Binding, Address);
                    CreateChannel();
                }
            }
        }
    }
}
