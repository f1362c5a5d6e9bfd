/*
 * Duplex client that turns events pushed by the service through the callback channel into calls on
 * methods of the derived client. At construction it scans the contract T for events marked with
 * ServiceEventAttribute and checks that each handler has the shape (object, EventArgs-derived).
 * For each one it records the derived class's On<EventName> method that takes that args type,
 * together with the attribute's converter type. When the channel factory is built, the callback is
 * wired to a ClientEventCallback. That callback looks up the recorded method by event name,
 * converts EventData to EventArgs, invokes the method and converts the args back as the reply.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;

using CommonServiceLocator;

using ALVATRO.ToolPattern.ServiceModel;
using ALVATRO.ToolPattern.ServiceModel.Events;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	public abstract class EventServiceClient<T, TCallback> : ServiceClient<T, TCallback>
		where T : class, IEventService
		where TCallback : EventCallback
	{
		/// <summary>
		/// Bridges the callback object to this client's private PublishEvent methods, which the
		/// callback cannot reach directly.
		/// </summary>
		private class ClientEventCallback : IEventCallback
		{
			private EventServiceClient<T, TCallback> client;

			internal ClientEventCallback(EventServiceClient<T, TCallback> client)
			{
				this.client = client;
			}

			public void PublishEvent(string eventName)
			{
				client.PublishEvent(eventName);
			}

			public EventData PublishEvent(string eventName, EventData eventData)
			{
				return client.PublishEvent(eventName, eventData);
			}
		}

		private class ServiceEvent
		{
			private static readonly Type ConverterType = typeof(EventConverter);

			private readonly MethodInfo methodInfo;
			private readonly Type converterType;
			private EventConverter converter;


			private class DefaultEventConverter : EventConverter
			{
				internal static readonly DefaultEventConverter Instance = new DefaultEventConverter();

				private DefaultEventConverter()
				{
				}
			}

			/// <summary>
			/// Built on first use. The attribute's type is instantiated only if it is a subclass of
			/// EventConverter other than EventConverter itself. Otherwise, or if the created object
			/// is not an EventConverter, the shared default is used, which maps everything to empty
			/// args and null data.
			/// </summary>
			internal EventConverter Converter
			{
				get
				{
					if (converter == null)
					{
						if (converterType != null && converterType != ConverterType && ConverterType.IsAssignableFrom(converterType))
						{
							converter = Activator.CreateInstance(converterType) as EventConverter;
						}

						converter = converter ?? DefaultEventConverter.Instance;
					}

					return converter;
				}
			}

			internal ServiceEvent(MethodInfo methodInfo, Type converterType)
			{
				this.methodInfo = methodInfo;
				this.converterType = converterType;
			}

			/// <summary>
			/// The method is called through reflection, so an exception thrown by the handler
			/// arrives wrapped in a TargetInvocationException.
			/// </summary>
			internal void Raise(object client, EventArgs e)
			{
				methodInfo.Invoke(client, new[] { e });
			}
		}

		private const string InvokeMethod = "Invoke";
		private const string OnEventFormat = "On{0}";

		private readonly Dictionary<string, ServiceEvent> events = new Dictionary<string, ServiceEvent>();

		protected EventServiceClient(IServiceLocator serviceLocator)
			: base(serviceLocator)
		{
			Initialize();
		}

		protected EventServiceClient()
		{
			Initialize();
		}

		private void Initialize()
		{
			Type thisType = GetType();
			// Only public events of T are found, and events without the attribute are skipped.
			foreach (EventInfo eventInfo in typeof(T).GetEvents())
			{
				object[] customAttributes = eventInfo.GetCustomAttributes(typeof(ServiceEventAttribute), false);
				if (customAttributes != null && customAttributes.Length > 0)
				{
					ServiceEventAttribute eventAttribute = customAttributes[0] as ServiceEventAttribute;
					if (eventAttribute != null)
					{
						Type argsType;
						VerifyEvent(eventInfo.EventHandlerType, out argsType);
						string methodName = string.Format(OnEventFormat, eventInfo.Name);
						// Example: an event StatusChanged of type EventHandler<StatusEventArgs>
						// needs a method OnStatusChanged(StatusEventArgs), public or not, on the
						// concrete client; if that method is missing, construction throws.
						MethodInfo methodInfo = thisType.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { argsType }, null);
						if (methodInfo == null)
						{
							throw ExceptionBuilder.NotImplemented(Messages.ServiceEventNotImplemented, methodName, argsType);
						}

						// Dictionary.Add throws if the same event name is added twice.
						events.Add(eventInfo.Name, new ServiceEvent(methodInfo, eventAttribute.ConverterType));
					}
				}
			}
		}

		private void VerifyEvent(Type handlerType, out Type argsType)
		{
			// Reads the delegate's Invoke signature to find the handler's parameter types and so
			// the args type.
			ParameterInfo[] parameters = handlerType.GetMethod(InvokeMethod).GetParameters();
			if (parameters.Length == 2 && parameters[0].ParameterType == typeof(object) && typeof(EventArgs).IsAssignableFrom(parameters[1].ParameterType))
			{
				argsType = parameters[1].ParameterType;
				return;
			}

			throw ExceptionBuilder.NotSupported(Messages.ServiceEventNotSupported, typeof(object), typeof(EventArgs));
		}

		/// <summary>
		/// Called from ServiceClient's CreateChannelFactory before the duplex factory is created,
		/// so the service's callbacks are routed to this instance.
		/// </summary>
		internal override void Initialize(TCallback callback)
		{
			callback.Initialize(new ClientEventCallback(this));
		}

		private void PublishEvent(string eventName)
		{
			ServiceEvent serviceEvent;
			// Event names with no recorded handler are ignored.
			if (events.TryGetValue(eventName, out serviceEvent))
			{
				serviceEvent.Raise(this, EventArgs.Empty);
			}
		}

		private EventData PublishEvent(string eventName, EventData eventData)
		{
			ServiceEvent serviceEvent;
			if (events.TryGetValue(eventName, out serviceEvent))
			{
				EventConverter converter = serviceEvent.Converter;
				EventArgs args = converter.Convert(eventData);
				// Handlers never receive null args; if the converter returns null, EventArgs.Empty
				// is passed instead.
				serviceEvent.Raise(this, args ?? EventArgs.Empty);
				// The args from the first conversion are converted back after the handler has run,
				// and the result is returned to the service as the reply. With the default
				// converter this reply is null.
				return converter.Convert(args);
			}

			return null;
		}
	}
}
