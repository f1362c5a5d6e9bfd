/*
 * Lazily creates and caches one channel to service T, and rebuilds it after failures. The first
 * read of Service creates the factory through the subclass's CreateChannelFactory, adds every
 * IEndpointBehavior the service locator returns, and opens a channel. Both the factory and the
 * channel are watched for Faulted. A faulted channel is dropped on its own, a faulted factory
 * drops both, and either case raises Invalidated, so callers know the next read of Service will
 * reconnect. syncObject guards creation and discarding, and Dispose drops both.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ServiceModel;
using System.ServiceModel.Description;

using CommonServiceLocator;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	public abstract class ServiceClient<T> : ServiceClient
		where T : class
	{
		private readonly IServiceLocator serviceLocator;

		/// <summary>
		/// Guards service and factory while they are being created or discarded.
		/// </summary>
		private readonly object syncObject = new object();

		private ChannelFactory<T> factory;
		private T service;

		private EventHandler invalidated;

		protected abstract ChannelFactory<T> CreateChannelFactory();

		protected ServiceClient(IServiceLocator serviceLocator)
		{
			Requires.NotNull(serviceLocator, "serviceLocator");
			this.serviceLocator = serviceLocator;
		}

		protected ServiceClient()
			: this(ServiceLocator.Current)
		{
		}

		protected T Service
		{
			get
			{
				// Double-checked: the test without the lock avoids locking once a channel exists,
				// and the test inside the lock stops two threads from each creating a channel.
				if (service == null)
				{
					lock (syncObject)
					{
						if (service == null)
						{
							service = CreateService();
							// A channel that does not implement ICommunicationObject is never
							// watched, so it is never dropped on a fault.
							ICommunicationObject commService = service as ICommunicationObject;
							if (commService != null)
							{
								commService.Faulted += OnChannelFaulted;
							}
						}
					}
				}

				return service;
			}
		}

		public event EventHandler Invalidated
		{
			// Subscribes without a lock by retrying Combine until no other thread has changed the
			// field between the read and the swap.
			add
			{
				EventHandler handler = invalidated;

				EventHandler previous;
				do
				{
					previous = handler;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					handler = Interlocked.CompareExchange(ref invalidated, combined, previous);
				} while (handler != previous);
			}
			// Unsubscribes the same way, retrying Remove until the compare-and-swap succeeds.
			remove
			{
				EventHandler handler = invalidated;

				EventHandler previous;
				do
				{
					previous = handler;
					EventHandler remaining = (EventHandler)Delegate.Remove(previous, value);
					handler = Interlocked.CompareExchange(ref invalidated, remaining, previous);
				} while (handler != previous);
			}
		}

		protected virtual T CreateService()
		{
			// When reached through Service, this runs under syncObject, so the factory is built
			// once; after DiscardChannelFactory it is null again and gets rebuilt here.
			if (factory == null)
			{
				factory = CreateChannelFactory();
				factory.Faulted += OnChannelFactoryFaulted;
				// Behaviours are added before the first channel is created, because WCF applies
				// endpoint behaviours when the factory opens.
				Initialize(factory.Endpoint.Behaviors);
			}

			return factory.CreateChannel();
		}

		protected sealed override void Initialize(ICollection<IEndpointBehavior> behaviors)
		{
			base.Initialize(behaviors);
			// Every behaviour the locator returns is added to this endpoint; for example, a
			// ClientHeaderBehaviour registered there would add the client header to every call.
			foreach (IEndpointBehavior behavior in serviceLocator.GetAllInstances<IEndpointBehavior>())
			{
				behaviors.Add(behavior);
			}
		}

		/// <summary>
		/// Lets a subclass force a reconnect: the channel and the factory are both dropped, and
		/// Invalidated is raised.
		/// </summary>
		protected void Invalidate()
		{
			DiscardChannelFactory();
			OnInvalidated();
		}

		private void OnChannelFactoryFaulted(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void OnChannelFaulted(object sender, EventArgs e)
		{
			// Only the channel is dropped; the factory is reused for the next channel.
			DiscardChannel();
			OnInvalidated();
		}

		private void DiscardChannelFactory()
		{
			lock (syncObject)
			{
				if (service != null)
				{
					ICommunicationObject communicationObject = service as ICommunicationObject;
					if (communicationObject != null)
					{
						// The handler is removed first, so the discarded channel can no longer
						// trigger OnChannelFaulted.
						communicationObject.Faulted -= OnChannelFaulted;
						communicationObject.Abort();
						communicationObject.Close();
					}

					// Clearing the field makes the next read of Service create a new channel.
					service = default(T);
				}

				if (factory != null)
				{
					factory.Faulted -= OnChannelFactoryFaulted;
					factory.Abort();
					factory.Close();
					factory = null;
				}
			}
		}

		private void DiscardChannel()
		{
			lock (syncObject)
			{
				if (service != null)
				{
					ICommunicationObject communicationObject = service as ICommunicationObject;
					if (communicationObject != null)
					{
						communicationObject.Faulted -= OnChannelFaulted;
						communicationObject.Abort();
						communicationObject.Close();
					}

					service = default(T);
				}
			}
		}

		protected virtual void OnInvalidated()
		{
			// Called after the discard has released syncObject, so handlers run outside the lock.
			Event.Raise(invalidated, this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Cleanup happens only when disposing is true; otherwise nothing is closed.
				DiscardChannelFactory();
			}
		}
	}
}
