/*
 * Publishes a service's .NET events to remote clients over WCF callback channels. When an
 * endpoint's contract derives from IEventService, ApplyDispatchBehavior collects the contract
 * events marked with ServiceEventAttribute and installs a message inspector. For each request that
 * carries a client id, the inspector finds or creates one manager per service instance, which
 * hooks a listener onto every marked event, and then stores the caller's callback channel under
 * that id. When the service raises an event, the manager converts the args to EventData, sends it
 * to every stored callback, copies replies back into the args, and drops callbacks that failed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using ALVATRO.ToolPattern.ServiceManagement.Clients;
using ALVATRO.ToolPattern.ServiceModel.Events;

namespace ALVATRO.ToolPattern.ServiceManagement.Hosting
{
    public class EventServiceEndpointBehavior : BehaviorExtensionElement, IEndpointBehavior
    {
        /// <summary>
        /// Only endpoints whose contract type is assignable to this interface get event publishing.
        /// </summary>
        private static readonly Type ContractType = typeof(IEventService);

        /// <summary>
        /// Its per-instance manager table and event list are shared by all requests on the
        /// endpoint, so it must tolerate concurrent calls.
        /// </summary>
        class DispatchMessageInspector : IDispatchMessageInspector
        {
            /// <summary>
            /// Created once per service instance; its constructor subscribes to the instance's
            /// events, so creating two for one instance would publish each event twice.
            /// </summary>
            class ServiceManager
            {
                class Listener
                {
                    /// <summary>
                    /// Cached handler method bound to each Listener by Delegate.CreateDelegate; the
                    /// event's handler type must accept an (object, EventArgs-derived) signature or
                    /// binding throws.
                    /// </summary>
                    private static readonly MethodInfo method = typeof(Listener).GetMethod("OnEvent");

                    private readonly ServiceEvent serviceEvent;
                    private readonly ServiceManager manager;

                    internal Listener(ServiceEvent serviceEvent, ServiceManager manager)
                    {
                        this.serviceEvent = serviceEvent;
                        this.manager = manager;
                    }

                    public void OnEvent(object sender, EventArgs e)
                    {
                        manager.Publish(serviceEvent, e);
                    }

                    internal void Subscribe(object service)
                    {
                        serviceEvent.Subscribe(service, this, method);
                    }
                }

                /// <summary>
                /// Keyed by client id, so a client that sends several requests keeps only its
                /// latest callback channel.
                /// </summary>
                private readonly ConcurrentDictionary<Guid, IEventCallback> callbacks = new ConcurrentDictionary<Guid, IEventCallback>();

                internal ServiceManager(object service, ServiceEvent[] events)
                {
                    foreach (ServiceEvent serviceEvent in events)
                    {
                        Listener listener = new Listener(serviceEvent, this);
                        listener.Subscribe(service);
                    }
                }

                internal void Register(Guid client, IEventCallback callback)
                {
                    // The indexer adds or overwrites, so repeated requests from one client simply
                    // refresh its entry.
                    callbacks[client] = callback;
                }

                /// <summary>
                /// Runs synchronously on the thread that raised the event, calling each callback in
                /// turn before the service's raise returns.
                /// </summary>
                private void Publish(ServiceEvent serviceEvent, EventArgs e)
                {
                    EventConverter converter = serviceEvent.Converter;
                    EventData data = converter.Convert(e);
                    // A snapshot, so clients registering or being removed during the loop do not
                    // disturb iteration.
                    KeyValuePair<Guid, IEventCallback>[] items = callbacks.ToArray();
                    List<Guid> crashedCallbacks = new List<Guid>();
                    // A null conversion means the event carries no payload, so only the event name
                    // is sent.
                    if (data == null)
                    {
                        foreach (KeyValuePair<Guid, IEventCallback> item in items)
                        {
                            if (!serviceEvent.Publish(item.Value))
                            {
                                crashedCallbacks.Add(item.Key);
                            }
                        }
                    }
                    else
                    {
                        foreach (KeyValuePair<Guid, IEventCallback> item in items)
                        {
                            EventData update;
                            // The same data object goes to every client; each reply is applied in
                            // order, so the last reply wins. With two clients answering
                            // Cancel=true then Cancel=false, the args end with Cancel=false.
                            if (serviceEvent.Publish(item.Value, data, out update))
                            {
                                converter.Update(e, update);
                            }
                            else
                            {
                                crashedCallbacks.Add(item.Key);
                            }
                        }
                    }
                    // Failed callbacks are removed after the loop, so one dead client is tried
                    // once per event and then dropped.
                    if (crashedCallbacks.Count > 0)
                    {
                        IEventCallback removedCallback;
                        foreach (Guid crashed in crashedCallbacks)
                        {
                            callbacks.TryRemove(crashed, out removedCallback);
                        }
                    }

                }
            }

            private readonly ServiceEvent[] events;
            /// <summary>
            /// ConditionalWeakTable does not keep the service instance alive, so a manager
            /// disappears with its instance.
            /// </summary>
            private readonly ConditionalWeakTable<object, ServiceManager> managers = new ConditionalWeakTable<object, ServiceManager>();

            internal DispatchMessageInspector(ServiceEvent[] events)
            {
                this.events = events;
            }

            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                Guid? client = ServiceClient.GetServiceClient(request);
                if (client != null)
                {
                    object service = instanceContext.GetServiceInstance();
                    ServiceManager manager;
                    // Double-checked: the lock prevents two threads from creating two managers for
                    // one instance, and ConditionalWeakTable.Add throws if the key already exists.
                    if (!managers.TryGetValue(service, out manager))
                    {
                        lock (managers)
                        {
                            if (!managers.TryGetValue(service, out manager))
                            {
                                manager = new ServiceManager(service, events);
                                managers.Add(service, manager);
                            }
                        }
                    }
                    // Registration happens on every request, not only the first, so a reconnecting
                    // client is re-registered.
                    manager.Register(client.Value, OperationContext.Current.GetCallbackChannel<IEventCallback>());
                }
                // No correlation state is needed because BeforeSendReply does nothing.
                return null;
            }

            public void BeforeSendReply(ref Message reply, object correlationState) { }
        }

        class ServiceEvent
        {
            private static readonly Type ConverterType = typeof(EventConverter);

            /// <summary>
            /// Overrides nothing, so it behaves exactly as the EventConverter base; used when no
            /// usable converter type is given.
            /// </summary>
            private class DefaultEventConverter : EventConverter
            {
                private DefaultEventConverter() { }

                internal static readonly DefaultEventConverter Instance = new DefaultEventConverter();
            }

            private readonly EventInfo eventInfo;
            private readonly Type converterType;

            private EventConverter converter = null;

            internal EventConverter Converter
            {
                get
                {
                    // Lazily built and then cached. A type is instantiated only if it is a proper
                    // subclass of EventConverter, e.g. CancelEventConverter; null, EventConverter
                    // itself or an unrelated type falls back to the shared default.
                    if (converter == null)
                    {
                        if (converterType != null && converterType != ConverterType && ConverterType.IsAssignableFrom(converterType))
                        {
                            // Needs a public parameterless constructor, otherwise Activator
                            // throws.
                            converter = Activator.CreateInstance(converterType) as EventConverter;
                        }
                        converter = converter ?? DefaultEventConverter.Instance;
                    }
                    return converter;
                }
            }

            internal ServiceEvent(EventInfo eventInfo, Type converterType)
            {
                this.eventInfo = eventInfo;
                this.converterType = converterType;
            }

            internal void Subscribe(object service, object target, MethodInfo method)
            {
                Delegate handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, target, method);
                eventInfo.AddEventHandler(service, handler);
            }

            /// <summary>
            /// Returns false only for CommunicationException, which the caller treats as a dead
            /// client to remove.
            /// </summary>
            internal bool Publish(IEventCallback callback)
            {
                try
                {
                    callback.PublishEvent(eventInfo.Name);
                    return true;
                }
                catch (CommunicationException) { }
                return false;
            }

            /// <summary>
            /// On success update holds the client's reply, which the caller passes to the
            /// converter's Update.
            /// </summary>
            internal bool Publish(IEventCallback callback, EventData eventData, out EventData update)
            {
                try
                {
                    update = callback.PublishEvent(eventInfo.Name, eventData);
                    return true;
                }
                catch (CommunicationException) { }
                update = null;
                return false;
            }
        }

        /// <summary>
        /// Lets the behavior be declared as an extension element in configuration.
        /// </summary>
        public override Type BehaviorType
        {
            get { return typeof(EventServiceEndpointBehavior); }
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            Type serviceType = endpoint.Contract.ContractType;
            if (ContractType.IsAssignableFrom(serviceType))
            {
                List<ServiceEvent> events = new List<ServiceEvent>();
                // Events declared on the contract type are inspected; only the first
                // ServiceEventAttribute on each is read, and inherited attributes are ignored.
                foreach (EventInfo eventInfo in serviceType.GetEvents())
                {
                    object[] attributes = eventInfo.GetCustomAttributes(typeof(ServiceEventAttribute), false);
                    if (attributes != null && attributes.Length > 0)
                    {
                        ServiceEventAttribute serviceEvent = attributes[0] as ServiceEventAttribute;
                        if (serviceEvent != null)
                        {
                            events.Add(new ServiceEvent(eventInfo, serviceEvent.ConverterType));
                        }
                    }
                }
                // Without any marked events no inspector is added, so requests carry no extra
                // work.
                if (events.Count > 0)
                {
                    endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new DispatchMessageInspector(events.ToArray()));
                }
            }
        }

        public void Validate(ServiceEndpoint endpoint) { }

        /// <summary>
        /// Each configuration use gets a fresh behavior instance.
        /// </summary>
        protected override object CreateBehavior()
        {
            return new EventServiceEndpointBehavior();
        }
    }
}
