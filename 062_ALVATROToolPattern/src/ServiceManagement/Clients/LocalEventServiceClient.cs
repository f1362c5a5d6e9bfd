/*
 * Event client bound to a local named-pipe endpoint. Its duplex channel factory comes from
 * LocalServiceClient, built from the contract type and an optional service name. An empty name
 * gives an address with no service segment, and a null name is rejected.
 */
using System.ComponentModel;
using System.ServiceModel;

using ALVATRO.ToolPattern.ServiceModel.Events;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	public abstract class LocalEventServiceClient<T, TCallback> : EventServiceClient<T, TCallback>
		where T : class, IEventService
		where TCallback : EventCallback
	{
		private readonly string serviceName;

		protected LocalEventServiceClient() : this(string.Empty) { }
		protected LocalEventServiceClient(string serviceName)
		{
			Requires.NotNull(serviceName, "serviceName");
			this.serviceName = serviceName;
		}

		/// <summary>
		/// Sealed, so derived clients can change the endpoint only through the service name passed
		/// to the constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected sealed override DuplexChannelFactory<T> CreateDuplexChannelFactory(TCallback callback)
		{
			return LocalServiceClient.CreateDuplexChannelFactory<T, TCallback>(callback, serviceName);
		}
	}

}
