/*
 * Joins publishers and subscribers by reflection. RegisterPublisher finds the named event and
 * attaches a compiled handler that calls Publish with the topic; RegisterSubscriber stores a
 * two-parameter method to call. When a publisher raises its event, Publish copies the topic's
 * subscriptions under the lock and calls each one whose second parameter accepts the args. One
 * lock guards the two lists, and each publication keeps its handler so UnregisterPublisher can
 * detach exactly that delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ALVATRO.ToolPattern.Events
{
    /// <summary>
    /// The program's event broker: hooks the publishers' events and hands each raised event to the subscribers
    /// of its topic, on the publisher's thread.
    /// </summary>
    public class EventBroker : IEventBroker
    {
        /// <summary>
        /// Non-public instance members are searched too, so a private event or handler method can
        /// be registered by name.
        /// </summary>
        private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

        private readonly object sync = new object();
        private readonly List<Publication> publications = new List<Publication>();
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public void RegisterPublisher(string topic, object publisher, string eventName)
        {
            Requires.NotNullOrEmpty(topic, "topic");
            Requires.NotNull(publisher, "publisher");
            Requires.NotNullOrEmpty(eventName, "eventName");

            EventInfo eventInfo = publisher.GetType().GetEvent(eventName, InstanceMembers);
            if (eventInfo == null)
            {
                throw ExceptionBuilder.ArgumentNotValid("eventName", Messages.EventNotFound, eventName, publisher.GetType());
            }

            // The handler has the event's own delegate type, because the add accessor accepts no
            // other type. Through this handler the publisher keeps the broker reachable until it
            // is unregistered.
            Delegate handler = this.CreateHandler(eventInfo.EventHandlerType, topic);
            // The handler is attached before the publication is recorded, so a failing add
            // accessor leaves no record behind.
            eventInfo.GetAddMethod(true).Invoke(publisher, new object[] { handler });
            lock (this.sync)
            {
                this.publications.Add(new Publication(topic, publisher, eventInfo, handler));
            }
        }

        public void UnregisterPublisher(string topic, object publisher, string eventName)
        {
            List<Publication> removed;
            lock (this.sync)
            {
                // A match needs the same topic, the same event name and the very same publisher
                // instance. All matches are removed, so registering one triple twice and
                // unregistering once detaches both handlers.
                removed = this.publications.Where(p => p.Topic == topic && ReferenceEquals(p.Publisher, publisher) && p.Event.Name == eventName).ToList();
                this.publications.RemoveAll(removed.Contains);
            }

            foreach (Publication publication in removed)
            {
                // The handlers are detached outside the lock, using the delegates kept when they
                // were attached.
                publication.Event.GetRemoveMethod(true).Invoke(publication.Publisher, new object[] { publication.Handler });
            }
        }

        public void RegisterSubscriber(string topic, object subscriber, string methodName)
        {
            Requires.NotNullOrEmpty(topic, "topic");
            Requires.NotNull(subscriber, "subscriber");
            Requires.NotNullOrEmpty(methodName, "methodName");

            // The first method with this name and two parameters wins; overloads with other
            // parameter counts are skipped. Parameter types are not checked here but at each
            // publish.
            MethodInfo method = subscriber.GetType().GetMethods(InstanceMembers)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == 2);
            if (method == null)
            {
                throw ExceptionBuilder.ArgumentNotValid("methodName", Messages.EventHandlerNotFound, methodName, subscriber.GetType());
            }

            lock (this.sync)
            {
                this.subscriptions.Add(new Subscription(topic, subscriber, method));
            }
        }

        public void RegisterSubscriber(string topic, EventHandler handler)
        {
            Requires.NotNull(handler, "handler");
            lock (this.sync)
            {
                // The delegate's target and method are stored, so a later UnregisterSubscriber
                // with the same target and method name removes it.
                this.subscriptions.Add(new Subscription(topic, handler.Target, handler.Method));
            }
        }

        public void UnregisterSubscriber(string topic, object subscriber, string methodName)
        {
            lock (this.sync)
            {
                // Every subscription of this topic, instance and method name is removed; unknown
                // ones are ignored.
                this.subscriptions.RemoveAll(s => s.Topic == topic && ReferenceEquals(s.Subscriber, subscriber) && s.Method.Name == methodName);
            }
        }

        /// <summary>Hands an event raised under <paramref name="topic"/> to its subscribers.</summary>
        private void Publish(string topic, object sender, object args)
        {
            Subscription[] receivers;
            lock (this.sync)
            {
                // The copy lets subscriber code register or unregister while this publish runs
                // without changing the list being looped over. It also keeps subscriber calls
                // outside the lock.
                receivers = this.subscriptions.Where(s => s.Topic == topic).ToArray();
            }

            foreach (Subscription subscription in receivers)
            {
                Type argsType = subscription.Method.GetParameters()[1].ParameterType;
                // A subscriber whose second parameter is CancelEventArgs skips plain EventArgs,
                // while null args reach every subscriber of the topic.
                if (args == null || argsType.IsInstanceOfType(args))
                {
                    try
                    {
                        // Calls run on the publisher's thread, one after another in registration
                        // order. An exception ends the loop, so later subscribers miss that event.
                        subscription.Method.Invoke(subscription.Subscriber, new[] { sender, args });
                    }
                    catch (TargetInvocationException exception)
                    {
                        // Reflection wraps the subscriber's exception; the inner one is thrown so
                        // the publisher sees the subscriber's own error.
                        throw exception.InnerException;
                    }
                }
            }
        }

        /// <summary>Builds a handler of the event's own delegate type that publishes (sender, args) under the topic.</summary>
        private Delegate CreateHandler(Type handlerType, string topic)
        {
            // The delegate's Invoke signature gives the parameters, so the compiled lambda matches
            // any event delegate type.
            ParameterInfo[] parameters = handlerType.GetMethod("Invoke").GetParameters();
            ParameterExpression[] arguments = parameters.Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression sender = arguments.Length > 0 ? (Expression)Expression.Convert(arguments[0], typeof(object)) : Expression.Constant(null);
            // Sender and args are converted to object, boxing value types, and a missing parameter
            // becomes null. For EventHandler<T> the result is (sender, e) => this.Publish(topic,
            // (object)sender, (object)e).
            Expression args = arguments.Length > 1 ? (Expression)Expression.Convert(arguments[1], typeof(object)) : Expression.Constant(null);
            // Publish is found by name, so renaming it or changing its parameters breaks every
            // RegisterPublisher at run time.
            MethodInfo publish = typeof(EventBroker).GetMethod("Publish", BindingFlags.Instance | BindingFlags.NonPublic);
            Expression body = Expression.Call(Expression.Constant(this), publish, Expression.Constant(topic), sender, args);
            return Expression.Lambda(handlerType, body, arguments).Compile();
        }

        private sealed class Publication
        {
            internal Publication(string topic, object publisher, EventInfo eventInfo, Delegate handler)
            {
                this.Topic = topic;
                this.Publisher = publisher;
                this.Event = eventInfo;
                this.Handler = handler;
            }

            internal string Topic { get; private set; }
            internal object Publisher { get; private set; }
            internal EventInfo Event { get; private set; }
            internal Delegate Handler { get; private set; }
        }

        private sealed class Subscription
        {
            internal Subscription(string topic, object subscriber, MethodInfo method)
            {
                this.Topic = topic;
                this.Subscriber = subscriber;
                this.Method = method;
            }

            internal string Topic { get; private set; }
            internal object Subscriber { get; private set; }
            internal MethodInfo Method { get; private set; }
        }
    }
}
