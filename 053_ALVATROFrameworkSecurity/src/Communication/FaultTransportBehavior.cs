namespace ALVATRO.Framework.Security.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// Behavior which is passing exception as MessageFault over SOAP envelope.
    /// </summary>
    public sealed class FaultTransportBehavior : BehaviorExtensionElement, IServiceBehavior, IEndpointBehavior
    {
        /// <summary>
        /// Gets or sets the types of the fault exceptions that will be send as <see cref="MessageFault"/>.
        /// </summary>
        [ConfigurationCollection(typeof(FaultExceptionTypeCollection))]
        [ConfigurationProperty("HandleTypes", IsRequired = false)]
        public FaultExceptionTypeCollection FaultTypes
        {
            get
            {
                // Both a null and an empty collection mean every exception type is passed through
                // (see GetSupportedFaultExceptionTypes).
                return this["HandleTypes"] as FaultExceptionTypeCollection;
            }

            private set
            {
                this["HandleTypes"] = value;
            }
        }

        /// <summary>
        /// Gets the CLR type of the extension element.
        /// </summary>
        public override Type BehaviorType
        {
            get
            {
                return typeof(FaultTransportBehavior);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FaultTransportBehavior"/> class.
        /// </summary>
        public FaultTransportBehavior()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FaultTransportBehavior"/> class.
        /// </summary>
        /// <param name="handleTypes">Types of exceptions that will be sent as <see cref="MessageFault"/>.</param>
        public FaultTransportBehavior(Type[] handleTypes)
        {
            // handleTypes must not be null, because the collection constructor iterates over it.
            this.FaultTypes = new FaultExceptionTypeCollection(handleTypes);
        }

        /// <summary>
        /// Provide the ability to pass custom data to binding elements to support the contract implementation.
        /// </summary>
        /// <param name="serviceDescription"> The service description. </param>
        /// <param name="serviceHostBase"> The service host that is currently being constructed. </param>
        /// <param name="endpoints"> The service endpoints. </param>
        /// <param name="bindingParameters"> Custom objects to which bindings can have access. </param>
        public void AddBindingParameters(
            ServiceDescription serviceDescription,
            ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints,
            BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        ///     Adds error handler to the service operation.
        /// </summary>
        /// <param name="serviceDescription">
        ///     The service description.
        /// </param>
        /// <param name="serviceHostBase">
        ///     The service host.
        /// </param>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // As a service behavior, the handler is added to every channel dispatcher of the host,
            // so it covers all endpoints. Applying it as both a service and an endpoint behavior
            // adds two handlers to the same dispatcher.
            foreach (ChannelDispatcherBase cdb in serviceHostBase.ChannelDispatchers)
            {
                var cd = cdb as ChannelDispatcher;
                if (cd != null)
                {
                    // Each dispatcher gets its own handler with a freshly resolved type list.
                    cd.ErrorHandlers.Add(new FaultTransportErrorHandler(this.GetSupportedFaultExceptionTypes()));
                }
            }
        }

        /// <summary>
        ///     No need for validation.
        /// </summary>
        /// <param name="serviceDescription">
        ///     The service description.
        /// </param>
        /// <param name="serviceHostBase">
        ///     The service host, which is currently being constructed.
        /// </param>
        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        /// <summary>
        ///     Provide the ability to pass custom data to binding elements to support the contract implementation.
        /// </summary>
        /// <param name="endpoint"> The endpoint to modify. </param>
        /// <param name="bindingParameters"> The objects that binding elements require to support the behavior. </param>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// Applies proper message inspector.
        /// </summary>
        /// <param name="endpoint">
        ///     Wcf data endpoint.
        /// </param>
        /// <param name="clientRuntime">
        ///     Client runtime parameter.
        /// </param>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // On the client, the inspector turns matching fault replies back into thrown
            // exceptions. The service side has to use the same transport format for this to work.
            clientRuntime.MessageInspectors.Add(new FaultTransportMessageInspector(this.GetSupportedFaultExceptionTypes()));
        }

        /// <summary>
        ///     Applies proper error handler.
        /// </summary>
        /// <param name="endpoint">
        ///     The endpoint that exposes the contract.
        /// </param>
        /// <param name="endpointDispatcher">
        ///     The endpoint dispatcher to be modified or replaced.
        /// </param>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // The endpoint form adds the handler only to that endpoint's channel dispatcher.
            endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(new FaultTransportErrorHandler(this.GetSupportedFaultExceptionTypes()));
        }

        /// <summary>
        ///     No need for validation.
        /// </summary>
        /// <param name="endpoint">
        ///     The endpoint to validate.
        /// </param>
        public void Validate(ServiceEndpoint endpoint)
        {
        }

        /// <summary>
        ///     Creates instance of <see cref="FaultTransportBehavior" /> heuristic.
        /// </summary>
        /// <returns>
        ///     Instance of <see cref="FaultTransportBehavior" /> heuristic.
        /// </returns>
        protected override object CreateBehavior()
        {
            // The configured types are carried over to the behavior instance that the runtime
            // applies.
            return new FaultTransportBehavior { FaultTypes = this.FaultTypes };            
        }

        /// <summary>
        /// Gets types of exceptions that can be sent as <see cref="MessageFault"/>. 
        /// </summary>
        /// <returns>Types of exceptions that can be sent as <see cref="MessageFault"/>.</returns>
        private IEnumerable<Type> GetSupportedFaultExceptionTypes()
        {
            // Null means "no filter". The handler and the inspector then accept every exception
            // type, so an empty HandleTypes section allows all types rather than none.
            if (this.FaultTypes == null || this.FaultTypes.Count == 0)
            {
                return null;
            }

            var faultTypes = new List<Type>();
            foreach (FaultExceptionType elementType in this.FaultTypes)
            {
                // Type.GetType(string) returns null, rather than throwing, when the name cannot be
                // resolved, and the result is added as is. Names outside mscorlib and the calling
                // assembly must be assembly-qualified.
                faultTypes.Add(Type.GetType(elementType.Type));
            }

            return faultTypes;
        }
    }
}
