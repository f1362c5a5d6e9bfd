#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Event;

#endregion

namespace MELSALIO.Common.Utilities
{
    public class CommonEventManager : IEventManager, IDisposable
    {
        #region Members

        /// <summary>
        /// An event with Duration 1000 raised at t=0 is cleared somewhere between 1000 and about
        /// 1500 ms.
        /// </summary>
        public const int WATCHDOG_PERIOD = 500; // The watchdog is run every "WATCHDOG_PERIOD" ms so only those events might be cleared "WATCHDOG_PERIOD" ms after their expiration period.

        /// <summary>
        /// The set of <see cref="IEvent"/> currently raised.
        /// </summary>
        private List<IEvent> _currentEvents = new List<IEvent>();

        /// <summary>
        /// The set of <see cref="IEventEnabler"/> that are subscribed.
        /// </summary>
        private List<IEventEnabler> _listenedEvents = new List<IEventEnabler>();

        /// <summary>
        /// The event manager lock
        /// </summary>
        private object _eventManagerLock = new object();

        /// <summary>
        /// The cancellation source.
        /// </summary>
        private readonly CancellationTokenSource _watchdogCancellationSource;

        /// <summary>
        /// The cancellation token.
        /// </summary>
        private CancellationToken _watchdogCancellationToken;

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonEventManager"/> class.
        /// </summary>
        public CommonEventManager()
        {
            // Cancelled in Dispose; the watchdog only checks it once per loop, so it stops at most
            // one period later.
            _watchdogCancellationSource = new CancellationTokenSource();
            _watchdogCancellationToken = _watchdogCancellationSource.Token;

            // Create the clear log event
            _clearLogEvent = new Event(0) { Family = "ClearLog" };

            // Start the watchdog
            Task.Factory.StartNew(WatchEvents, _watchdogCancellationToken);
        }

        /// <summary>
        /// Clears all the current events raised by the event manager singleton instance.
        /// </summary>
        public void ClearAllEvents()
        {
            // Clear re-enters RaiseOrClear, which locks _currentEvents again; this works because
            // Monitor locks are re-entrant on the same thread.
            lock (_currentEvents)
            {
                // Iterates a snapshot because Clear removes items from _currentEvents during the
                // loop.
                IEnumerable<IEvent> currentEvents = _currentEvents.ToList();
                foreach (IEvent currentEvent in currentEvents)
                {
                    Clear(currentEvent);
                }
                // Raise log clear event
                _clearLogEvent.Raise();
            }
        }

        /// <summary>
        /// Clears the current events matching the specified pattern.
        /// </summary>
        public void ClearAllEvents(IEventPattern pattern)
        {
            lock (_currentEvents)
            {
                // Snapshot with ToList for the same reason: Clear mutates the list being filtered.
                IEnumerable<IEvent> currentEvents = _currentEvents.Where(item => pattern.IsEventPathMatching(item.EventPath)).ToList();
                foreach (IEvent currentEvent in currentEvents)
                {
                    Clear(currentEvent);
                }

                // The clear-log event is raised even when nothing matched, after which surviving
                // "UserLog" events are replayed so listeners rebuild their log.
                _clearLogEvent.Raise();

                // Raise again the user log events still present
                IEnumerable<IEvent> errorEvents = _currentEvents.Where(item => item.Family == "UserLog");
                // Replayed events go only to subscribers' OnEventRaised, not through RaiseOrClear,
                // so Time and the event's own delegates are untouched.
                foreach (var currentEvent in errorEvents)
                {
                    // Raise events
                    List<IEventPattern> subscribersEvent = _listenedEvents.SelectMany(enabler => enabler.EventEnabledList.Where(pat => pat.IsEventPathMatching(currentEvent.EventPath))).ToList();
                    foreach (var subscriber in subscribersEvent.Where(eventEnabled => eventEnabled.OnEventRaised != null))
                    {
                        subscriber.OnEventRaised(currentEvent, new EventRaisedContextEventArgs());
                    }
                }

            }
        }

        /// <summary>
        /// Watches the events and clear them if the <see cref="IEventCharacteristics.Duration"/> is expired or if they are no longer valid.
        /// </summary>
        private void WatchEvents()
        {
            // Runs for the manager's lifetime; ThrowIfCancellationRequested ends the task after
            // Dispose by faulting it with a cancellation exception.
            while (true)
            {
                _watchdogCancellationToken.ThrowIfCancellationRequested();
                lock (_currentEvents)
                {
                    // A Duration of -1 never times out, but IsValid is still polled, so a
                    // permanent event disappears once its condition returns false.
                    IEnumerable<IEvent> expiredEvents =
                        _currentEvents.Where(
                            item =>
                            // Remove all the Durations that are not permanent and which have been raised from a while
                            ((item.Duration != (int)EventDuration.InfiniteDuration && (DateTime.Now - item.Time).TotalMilliseconds > item.Duration) ||
                            // Remove all the events where the condition has not been met
                             !item.IsValid())).ToArray();
                    foreach (IEvent expiredEvent in expiredEvents)
                    {
                        // Clearing goes through the manager and notifies OnEventCancelled
                        // subscribers, not just removing from the list.
                        expiredEvent.Clear();
                    }
                }
                Thread.Sleep(WATCHDOG_PERIOD);
            }
        }

        /// <summary>
        /// Adds the <see cref="IEventEnabler"/> to the listened ones.
        /// </summary>
        /// <param name="enabler">The enabler.</param>
        public void Subscribe(IEventEnabler enabler)
        {
            // Subscribers are guarded by _eventManagerLock, separate from the _currentEvents lock.
            lock (_eventManagerLock)
            {
                // Check if not already added
                if (!_listenedEvents.Contains(enabler))
                {
                    // Duplicate subscription is ignored, using the enabler's Equals.
                    _listenedEvents.Add(enabler);
                }
            }
        }

        /// <summary>
        /// Removes the <see cref="IEventEnabler"/> from the listened ones.
        /// </summary>
        /// <param name="enabler">The enabler.</param>
        public void Unsubscribe(IEventEnabler enabler)
        {
            lock (_eventManagerLock)
            {
                // Check if already added
                if (_listenedEvents.Contains(enabler))
                {
                    _listenedEvents.Remove(enabler);
                }
            }
        }

        /// <summary>
        /// Raises the specified message.
        /// </summary>
        /// <param name="message">The message to be raised. (optional)</param>
        /// <param name="type">The type. (optional)</param>
        /// <param name="family">The family. (optional)</param>
        /// <param name="eventArgs">The event argument to be passed to the raised event. (optional)</param>
        /// <param name="moduleName">Name of the module. (optional)</param>
        /// <param name="className">Name of the class. (optional)</param>
        /// <param name="duration">The duration. -1 stands for an infinite duration. (optional)</param>
        public void Raise(string message, EventType type = EventType.Information, string family = "UserLog", IEventArgs eventArgs = null, string moduleName = null, string className = null, int duration = 0)
        {
            // Duration defaults to 0, so a plain Raise notifies subscribers but the event is not
            // kept in the current list.
            var evt = new Event(type, family, eventArgs, moduleName, className, duration) {Message = message};
            RaiseOrClear(evt);
        }

        /// <summary>
        /// Raises the specified event.
        /// </summary>
        /// <param name="theEvent"> The event. </param>
        public void Raise(IEvent theEvent)
        {
            RaiseOrClear(theEvent);
        }

        /// <summary>
        /// Clears the specified event.
        /// </summary>
        /// <param name="theEvent">The event.</param>
        public void Clear(IEvent theEvent)
        {
            RaiseOrClear(theEvent, false);
        }

        /// <summary>
        /// Raise or clear an event.
        /// </summary>
        /// <param name="theEvent">The event to be raised or cleared. The event object should
        /// have completed the needed fields according to the model. At least its ModelPath and
        /// IsValid delegate (+Message field if displayed on the Log tool). The other needed field are determined
        /// from the ModelPath.</param>
        /// <param name="raise">Is called if raise, else this is the clear method.</param>
        private void RaiseOrClear(IEvent theEvent, bool raise = true)
        {
            List<IEventPattern> subscribers;

            // Subscribe only from specified elements
            lock (_eventManagerLock)
            {
                // Matching is done under the subscriber lock, and callbacks run outside it, so a
                // callback may subscribe or unsubscribe without deadlock.
                subscribers = _listenedEvents.SelectMany(enabler => enabler.EventEnabledList.Where(pattern => pattern.IsEventPathMatching(theEvent.EventPath))).ToList();
            }

            var isRaised = false;
            // Each matching pattern counts separately: an enabler with two matching patterns gets
            // two callbacks, and the event is added to _currentEvents once per match.
            foreach (var subscriber in subscribers)
            {
                if (raise)
                {
                    // First delegate is called
                    theEvent.Time = DateTime.Now;
                    if (subscriber.OnEventRaised != null)
                    {
                        subscriber.OnEventRaised(theEvent, new EventRaisedContextEventArgs());
                    }
                }
                else
                {
                    if (subscriber.OnEventCancelled != null)
                    {
                        subscriber.OnEventCancelled(theEvent, new EventCancelledContextEventArgs(false));
                    }
                }
                isRaised = true;

                lock (_currentEvents)
                {
                    // Only events with non-zero Duration are kept; clearing or a zero-duration
                    // raise removes one occurrence.
                    if (raise && theEvent.Duration != (int)EventDuration.OneShot)
                    {
                        _currentEvents.Add(theEvent);
                    }
                    else
                    {
                        _currentEvents.Remove(theEvent);
                    }
                }
            }

            // With no matching subscriber the event's own delegates never run and it is not
            // tracked.
            if (!isRaised) return;

            // Call the delegates of the event itself
            if (raise)
            {
                if (theEvent.OnEventRaised != null)
                {
                    theEvent.OnEventRaised(theEvent, new EventRaisedContextEventArgs());
                }
            }
            else if (theEvent.OnEventCancelled != null)
            {
                theEvent.OnEventCancelled(theEvent, new EventCancelledContextEventArgs(false));
            }
        }

        public void Dispose()
        {
            // Stops only the watchdog; subscribers and current events stay in place.
            _watchdogCancellationSource.Cancel();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the current events.
        /// </summary>
        /// <value>
        /// The current events.
        /// </value>
        private List<IEvent> CurrentEvents
        {
            get { return _currentEvents; }
        }

        #endregion

        #region Events

        /// <summary>
        /// The clear log event
        /// </summary>
        private Event _clearLogEvent;

        #endregion
    }
}
