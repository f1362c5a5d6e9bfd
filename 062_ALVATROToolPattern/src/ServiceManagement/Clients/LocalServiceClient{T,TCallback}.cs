/*
 * Duplex client for a local named-pipe service with no event routing. The duplex factory comes
 * from LocalServiceClient, built from the contract type and an optional service name; an empty
 * name means no service segment, and a null name throws.
 */
using System.ComponentModel;
using System.ServiceModel;

using ALVATRO.ToolPattern.ServiceModel;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	public abstract class LocalServiceClient<T, TCallback> : ServiceClient<T, TCallback>
		where T : class
		where TCallback : class
	{
		private readonly string serviceName;

		protected LocalServiceClient() : this(string.Empty) { }
		protected LocalServiceClient(string serviceName)
		{
			Requires.NotNull(serviceName, "serviceName");
			this.serviceName = serviceName;
		}

		/// <summary>
		/// The callback passed in is the one ServiceClient has just made through CreateCallback.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected sealed override DuplexChannelFactory<T> CreateDuplexChannelFactory(TCallback callback)
		{
			return LocalServiceClient.CreateDuplexChannelFactory<T, TCallback>(callback, serviceName);
		}
	}

}
