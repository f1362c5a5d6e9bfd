using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	/// <summary>
	/// Base of the service clients: each client has an id that is sent in a header of every
	/// request, so that a service can tell its clients apart (see
	/// <see cref="Hosting.EventServiceEndpointBehavior"/>, which keys event callbacks on it).
	/// </summary>
	public abstract class ServiceClient : DisposableBase, IServiceClient
	{
		private const string HeaderName = "ServiceClient";
		private const string HeaderNamespace = "urn:ALVATRO.ToolPattern.ServiceManagement.Clients";

		private readonly Guid id = Guid.NewGuid();

		/// <summary>
		/// Gets the id of this client.
		/// </summary>
		public Guid Id
		{
			get { return id; }
		}

		/// <summary>
		/// Gets the id of the client that sent the request, or null if the request carries none.
		/// </summary>
		/// <param name="request">The received request.</param>
		public static Guid? GetServiceClient(Message request)
		{
			Requires.NotNull(request, "request");
			int index = request.Headers.FindHeader(HeaderName, HeaderNamespace);
			if (index < 0)
			{
				return null;
			}

			return request.Headers.GetHeader<Guid>(index);
		}

		/// <summary>
		/// Adds the behaviours of the client endpoint; here, the one that sends the client id.
		/// </summary>
		/// <param name="behaviors">The behaviours of the channel factory endpoint.</param>
		protected virtual void Initialize(ICollection<IEndpointBehavior> behaviors)
		{
			behaviors.Add(new ClientIdBehavior(id));
		}

		private class ClientIdBehavior : IEndpointBehavior, IClientMessageInspector
		{
			private readonly Guid id;

			internal ClientIdBehavior(Guid id)
			{
				this.id = id;
			}

			public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

			public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
			{
				clientRuntime.MessageInspectors.Add(this);
			}

			public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

			public void Validate(ServiceEndpoint endpoint) { }

			public object BeforeSendRequest(ref Message request, IClientChannel channel)
			{
				request.Headers.Add(MessageHeader.CreateHeader(HeaderName, HeaderNamespace, id));
				return null;
			}

			public void AfterReceiveReply(ref Message reply, object correlationState) { }
		}
	}
}
