/*
 * WCF endpoint behaviour that, on the client side, adds a ClientHeaderInjector holding
 * ClientHeader to the runtime's message inspectors, so each outgoing request can carry the client
 * details header. As a BehaviorExtensionElement it can also be declared in configuration. Its
 * other IEndpointBehavior members do nothing, so it has no effect on the service side.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

using ALVATRO.ToolPattern.ServiceManagement.Collaboration;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	public class ClientHeaderBehaviour : BehaviorExtensionElement, IEndpointBehavior
	{
		public ClientHeaderBehaviour()
		{
		}

		public ClientHeaderBehaviour(ClientDetailsHeader header)
		{
			ClientHeader = header;
		}

		public override Type BehaviorType
		{
			get { return typeof(ClientHeaderBehaviour); }
		}

		public ClientDetailsHeader ClientHeader { get; set; }

		public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
		{
		}

		public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
		{
			// The injector keeps the header it receives now; assigning a new ClientHeader later
			// does not affect inspectors that were already added.
			clientRuntime.MessageInspectors.Add(new ClientHeaderInjector(ClientHeader));
		}

		public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
		{
		}

		public void Validate(ServiceEndpoint endpoint)
		{
		}

		/// <summary>
		/// A behaviour created from configuration has no ClientHeader, so the injector it adds
		/// leaves requests unchanged.
		/// </summary>
		protected override object CreateBehavior()
		{
			return new ClientHeaderBehaviour();
		}
	}
}
