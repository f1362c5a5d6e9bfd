/*
 * Adds a callback to ServiceClient<T>. When the base class needs a factory, CreateChannelFactory
 * creates a callback, lets Initialize wire it (event clients override this), and then asks the
 * subclass for a duplex factory bound to that callback. A new callback is created each time the
 * factory is rebuilt.
 */
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Description;

using CommonServiceLocator;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	public abstract class ServiceClient<T, TCallback> : ServiceClient<T>
		where T : class
		where TCallback : class
	{
		protected abstract DuplexChannelFactory<T> CreateDuplexChannelFactory(TCallback callback);

		protected abstract TCallback CreateCallback();

		protected ServiceClient(IServiceLocator serviceLocator)
			: base(serviceLocator)
		{
		}

		protected ServiceClient()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected sealed override ChannelFactory<T> CreateChannelFactory()
		{
			TCallback callback = CreateCallback();
			Initialize(callback);
			return CreateDuplexChannelFactory(callback);
		}

		/// <summary>
		/// Hook that runs before the duplex factory exists; by default it does nothing.
		/// </summary>
		internal virtual void Initialize(TCallback callback)
		{
		}
	}
}
