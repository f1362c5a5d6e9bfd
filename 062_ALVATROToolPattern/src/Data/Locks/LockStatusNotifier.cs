/*
 * Keeps, for each entity, the read and write callbacks waiting on that entity's lock, and fires
 * them once. AddObserver merges a callback into the entity's subscription, creating the
 * subscription on first use. NotifySubscribers takes the subscription out of the dictionary and
 * runs it on a thread-pool thread, write callbacks first, then read callbacks. Both methods lock
 * the same dictionary, so a callback registered after a notification has started goes into a fresh
 * subscription that waits for the next notification.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ALVATRO.ToolPattern.Data.Locks
{
	internal class LockStatusNotifier
	{
		internal void AddObserver(object entity, LockType lockType, Action<object> notificationCallback)
		{
			lock (observers)
			{
			LockSubscription subscriber = null;
			// Entities are matched by their own Equals and GetHashCode, so two equal objects share
			// one subscription.
			if (!(observers.ContainsKey(entity)))
			{
				subscriber = new LockSubscription(entity);
			}
			else
			{
				subscriber = observers[entity];
			}

			if (lockType == LockType.Read)
			{
				// Callbacks combine into a multicast delegate, so registering the same callback
				// twice makes it run twice.
				subscriber.ReadObservers += notificationCallback;
			}
			else
			{
				subscriber.WriteObservers += notificationCallback;
			}

			// Stores a newly created subscription; for an existing one this only reassigns the
			// same reference.
			observers[entity] = subscriber;
			}
		}

		internal void NotifySubscribers(object entity)
		{
			lock (observers)
			{
			if (!(observers.ContainsKey(entity)))
			{
				return;
			}

			LockSubscription subscriber = observers[entity];
			// Removing the entry before queuing makes each subscription fire once: observers must
			// register again to hear about a later change.
			observers.Remove(entity);
			// The callbacks run on a pool thread, so the caller does not wait for them. A callback
			// that calls AddObserver only waits for the lock to be free, because the callbacks do
			// not hold it while they run.
			ThreadPool.QueueUserWorkItem(
				data =>
				{
					LockSubscription subscription = data as LockSubscription;
					if (subscription != null)
					{
						if (subscription.WriteObservers != null)
						{
							// Write observers run before read observers, each with the entity the
							// subscription was created for.
							subscription.WriteObservers(subscription.Entity);
						}

						if (subscription.ReadObservers != null)
						{
							subscription.ReadObservers(subscription.Entity);
						}
					}
				}, subscriber);
			}
		}

		/// <summary>
		/// Plain Dictionary; AddObserver and NotifySubscribers lock on it for every access, so
		/// concurrent callers are serialized.
		/// </summary>
		private Dictionary<object, LockSubscription> observers = new Dictionary<object, LockSubscription>();

		private class LockSubscription
		{
			internal object Entity { get; set; }

			internal Action<object> WriteObservers { get; set; }

			internal Action<object> ReadObservers { get; set; }
			internal LockSubscription(object entity)
			{
				Entity = entity;
			}
		}
	}
}
