/*
 * One-way client for a local named-pipe service. CreateChannelFactory hands the contract type and
 * the optional service name to LocalServiceClient; the empty default leaves the service segment
 * out of the address, and a null name throws.
 */
using System.ComponentModel;
using System.ServiceModel;

using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.ServiceModel;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	public abstract class LocalServiceClient<T> : ServiceClient<T>
		where T : class
	{
		private readonly string serviceName;

		protected LocalServiceClient() : this(string.Empty) { }
		protected LocalServiceClient(string serviceName)
		{
			Requires.NotNull(serviceName, "serviceName");
			this.serviceName = serviceName;
		}

		/// <summary>
		/// Sealed, so derived clients choose the endpoint only by service name.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected sealed override ChannelFactory<T> CreateChannelFactory()
		{
			return LocalServiceClient.CreateChannelFactory<T>(serviceName);
		}
	}
}
