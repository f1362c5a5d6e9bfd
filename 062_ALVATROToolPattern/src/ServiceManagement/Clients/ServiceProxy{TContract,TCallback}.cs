using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ALVATRO.ToolPattern.ServiceManagement.Collaboration.Configuration;
using ALVATRO.ToolPattern.Configuration;
using System.ServiceModel.Description;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	/// <summary>
	/// Base for all client proxies to inherit from. Responsible for setting up both local and remote proxy invocations
	/// and ensuring all clients can initialize and use service mesh in same manner.
	/// </summary>
	/// <typeparam name="TContract">Type of contract to proxy.</typeparam>
	/// <typeparam name="TCallback">Type of callback contract to proxy.</typeparam>
	public class ServiceProxy<TContract, TCallback> : ServiceProxyBase<TContract>
	{
        private string endpointName;
        private Binding binding;
        private string address;
        /// <summary>
        /// This holds the callback instance itself; it is wrapped in an InstanceContext for the
        /// duplex factory.
        /// </summary>
        private TCallback callbackInstance;

        /// <summary>
        /// Channel factory used to create call channels.
        /// </summary>
        protected override ChannelFactory<TContract> ChannelFactory { get; set; }

        
        /// <summary>
        /// Protected constructor used by derived types only who want to perform full
        /// initialization of fields prior to proxy being instantiated.
        /// </summary>
        protected ServiceProxy() { }

        /// <summary>
        /// Initializes an instance of a proxy, using a configured endpoint name. Channel factory is
        /// configured and a channel is instantiated.
        /// </summary>
        /// <param name="endpointName">Name of fully configured endpoint used to host service at configured location.</param>
        /// <param name="clientId">Identifier for client initiating calls.</param>
        /// <param name="callbackInstance">Callback instance</param>
        public ServiceProxy(string endpointName, string clientId, TCallback callbackInstance)
        {
            this.endpointName = endpointName;
            this.callbackInstance = callbackInstance;
            this.ClientId = clientId;
            
            IncludeClientHeader = true;
            // CreateChannel branches on this flag, so it must be true for the duplex factory built
            // in Open to be used.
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
        /// <param name="callbackInstance">Callback instance</param>
        public ServiceProxy(Binding binding, string address, string clientId, TCallback callbackInstance)
        {
            this.binding = binding;
            this.address = address;
            this.callbackInstance = callbackInstance;
            this.ClientId = clientId;

            IncludeClientHeader = true;
            RemoteMode = true;

            Open();
        }

        /// <summary>
        /// Creates a new channel factory, using configured endpoint name.
        /// </summary>
        /// <param name="endpointName">Name of endpoint to use.</param>
        /// <param name="callbackInstance">Callback instance</param>
        protected void CreateChannelFactory(string endpointName, TCallback callbackInstance)
        {
            Requires.NotNullOrEmpty(endpointName,"endpointName");

            // Each new factory gets a new InstanceContext that wraps the same callback object,
            // including after a rebuild.
            ChannelFactory = new DuplexChannelFactory<TContract>(new InstanceContext(callbackInstance), endpointName);
        }

        /// <summary>
        /// Creates a new channel factory, using binding defintion and address to host at.
        /// </summary>
        /// <param name="binding">Binding definition.</param>
        /// <param name="address">Address to host service at.</param>
        /// <param name="callbackInstance">Callback instance</param>
        protected void CreateChannelFactory(Binding binding, string address, TCallback callbackInstance)
        {
            // The argument checks run before any factory is built, so a failed check leaves
            // ChannelFactory as it was.
            Requires.NotNull(binding, "binding");
            Requires.NotNullOrEmpty(address, "address");

            ChannelFactory = new DuplexChannelFactory<TContract>(new InstanceContext(callbackInstance), binding, address);
        }

        /// <summary>
        /// Override for abstract method. This method is used to recreate the channel, if it has been aborted due to an exception.
        /// </summary>
        protected override void RecreateChannel()
        {
            // Dispose clears the factory and unhooks the fault handler; Open then builds a new
            // duplex factory and channel.
            Dispose(true);
            Open();
        }

        /// <summary>
        /// Determines which proxy type to open.
        /// </summary>
        private void Open()
        {
            // If a non-empty endpoint name is set, it wins over the binding and address.
            if (!string.IsNullOrEmpty(endpointName))
            {
                CreateChannelFactory(endpointName, callbackInstance);
                CreateChannel();
            }
            else
            {
                CreateChannelFactory(binding, address, callbackInstance);
                CreateChannel();
            }
        }
    }
}
