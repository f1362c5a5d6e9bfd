/*
 * Callback object handed to the duplex channel; it forwards both PublishEvent overloads to an
 * inner IEventCallback that Initialize sets. Until then, calls are dropped and the data overload
 * returns null.
 */
using ALVATRO.ToolPattern.ServiceModel.Events;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	public class EventCallback : IEventCallback
	{
		private IEventCallback callback;

		internal void Initialize(IEventCallback callback)
		{
			this.callback = callback;
		}

		void IEventCallback.PublishEvent(string eventName)
		{
			if (callback != null)
				callback.PublishEvent(eventName);
		}

		EventData IEventCallback.PublishEvent(string eventName, EventData eventData)
		{
			return callback == null ? null : callback.PublishEvent(eventName, eventData);
		}
	}
}
