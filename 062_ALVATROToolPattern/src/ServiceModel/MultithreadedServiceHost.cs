using System;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace ALVATRO.ToolPattern.ServiceModel
{
    /// <summary>
    /// ServiceHost implementation enabling multi-threading for synchronous calls
    /// </summary>
    /// <typeparam name="TContract">ServiceContract</typeparam>
    public class MultithreadedServiceHost<TContract> : ServiceHost
    {
        /// <summary>
        /// Gets/sets the dynamically create endpoint for the service
        /// </summary>
        public ServiceEndpoint Endpoint { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ALVATRO.ToolPattern.ServiceModel.MultithreadedServiceHost class with the 
        /// specified service implementation.
        /// </summary>
        /// <param name="instance">The service implementation.</param>
        public MultithreadedServiceHost(TContract instance)
            : base(instance)
        {
            // Add service endpoint dynamically
            string endpointAddress = string.Format(CultureInfo.CurrentCulture, "net.pipe://localhost/{0}", Guid.NewGuid());
		    // A new Guid per host gives each instance its own named pipe address, so two hosts for
		    // the same contract on one machine do not collide.
		    Endpoint = AddServiceEndpoint(typeof(TContract), new NetNamedPipeBinding(), endpointAddress);
        }

        /// <summary>
        /// <see cref="System.ServiceModel.ServiceHostBase.ApplyConfiguration"/>
        /// </summary>
        protected override void ApplyConfiguration()
        {
            // The base ApplyConfiguration is not called, so service settings from the
            // configuration file are not applied to this host. Find returns null when the behavior
            // is absent.
            var serviceBehavior = Description.Behaviors.Find<ServiceBehaviorAttribute>();
            // Single plus Multiple means one shared instance serves concurrent calls, so the
            // implementation must guard its own state.
            serviceBehavior.InstanceContextMode = InstanceContextMode.Single;
            serviceBehavior.ConcurrencyMode = ConcurrencyMode.Multiple;
            // Without this, calls could be marshalled onto the opening thread's synchronization
            // context and run one at a time.
            serviceBehavior.UseSynchronizationContext = false;
        }
    }
}
