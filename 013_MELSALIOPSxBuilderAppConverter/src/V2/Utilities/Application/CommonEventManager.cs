/*
 * Dispatches raise and cancel notifications to subscribed enablers whose patterns match an event's
 * path, and tracks which events are currently raised. Raise and Clear both go through
 * RaiseOrClear. It snapshots the matching patterns under _eventManagerLock and calls each
 * pattern's callback. It then updates _currentEvents under that list's own lock, and finally calls
 * the event's own callback if any pattern matched. A background task clears timed-out or invalid
 * events every WATCHDOG_PERIOD until Dispose cancels it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application
{
    public class CommonEventManager : IEventManager, IDisposable
    {
        /// <summary>
        /// An event with Duration 1200 is cleared at the first check after 1200 ms have elapsed, so
        /// up to about 1700 ms after its Time.
        /// </summary>
        public const int WATCHDOG_PERIOD = 500; // ms

        private readonly CancellationTokenSource _watchdogCancellationSource;
        private CancellationToken _watchdogCancellationToken;

        private Event.Event _clearLogEvent;

        public CommonEventManager()
        {
            // Task to watch for events with a duration
            _watchdogCancellationSource = new CancellationTokenSource();
            _watchdogCancellationToken = _watchdogCancellationSource.Token;
            _clearLogEvent = new Event.Event() { Family = "ClearLog" };
            // Passing the token only stops the task from starting if it is already cancelled; once
            // running, cancellation is seen through ThrowIfCancellationRequested inside the loop.
            Task.Factory.StartNew(WatchEvents, _watchdogCancellationToken);
        }

        public void Dispose()
        {
            _watchdogCancellationSource.Cancel();
        }

        private void WatchEvents()
        {
            while (true)
            {
                // Throws OperationCanceledException, which ends the task as cancelled, at most one
                // sleep period after Dispose.
                _watchdogCancellationToken.ThrowIfCancellationRequested();
                lock (_currentEvents)
                {
                    // ToArray takes a snapshot, so clearing an event can remove it from
                    // _currentEvents without breaking this enumeration. Events with
                    // InfiniteDuration expire only when IsValid returns false.
                    var expiredEvents =_currentEvents.Where(item => (item.Duration != Event.Event.InfiniteDuration && (DateTime.Now - item.Time).TotalMilliseconds > item.Duration) || !item.IsValid()).ToArray();
                    foreach(var e in expiredEvents)
                        e.Clear();
                }
                // Sleeping outside the lock lets Raise and Clear update _currentEvents between
                // passes.
                Thread.Sleep(WATCHDOG_PERIOD);
            }
        }

        public void ClearAllEvents()
        {
          
            lock (_currentEvents)
            {
                // A copy is needed because Clear removes items from _currentEvents. Clear's own
                // lock on the same list succeeds because Monitor locks are reentrant on one
                // thread.
                List<IEvent> clearedEvents=_currentEvents.ToList();
               foreach (var evt in clearedEvents)
                {
                    // An event is removed only if at least one subscribed pattern matches its
                    // path; otherwise it stays in _currentEvents.
                    Clear(evt);
                }

                // Raised even when nothing was cleared. It reaches only enablers whose patterns
                // match its path.
                _clearLogEvent.Raise();  
            }
        }


        /// <summary>
        /// After clearing the matching events, OnEventRaised is called again for every remaining
        /// UserLog event on each matching pattern. This does not go through RaiseOrClear, so Time
        /// is not refreshed and the event's own callback is not called.
        /// </summary>
        public void ClearAllEvents(IEventPattern pattern)
        {
            lock (_currentEvents)
            {
                // We stop any event which is matching the pattern
                foreach (var evt in _currentEvents.Where(item => pattern.IsEventPathMatching(item.EventPath)).ToList())
                    Clear(evt);
     
                     _clearLogEvent.Raise();
    
                // we relaunch any alert conctetxt compatible with common log events
                foreach (var evt in _currentEvents.Where(item => item.Family == "UserLog"))
                {
                    // copy of the enabler since we update it!
                    foreach (var currentEvent in _listenedEvents.SelectMany(enabler => enabler.EventEnabledList.Where(pat => pat.IsEventPathMatching(evt.EventPath)))
                        .ToList().Where(eventEnabled => eventEnabled.OnEventRaised != null))
                    {
                        // We raise the event on the subscriber.
                        currentEvent.OnEventRaised(evt, new Utilities.EventArgs.EventRaisedContextEventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Calling this twice with the same enabler leaves a single entry, so its callbacks run
        /// once per event.
        /// </summary>
        public void Subscribe(IEventEnabler enabler)
        {
            lock (_eventManagerLock)
            {
                if (!_listenedEvents.Contains(enabler))
                    _listenedEvents.Add(enabler);
            }
        }

        public void Unsubscribe(IEventEnabler enabler)
        {
            lock (_eventManagerLock)
            {
                if (_listenedEvents.Contains(enabler))
                    _listenedEvents.Remove(enabler);
            }
        }

        public void Raise(IEvent theEvent)
        {
            RaiseOrClear(theEvent, true);
        }
        public void Clear(IEvent theEvent)
        {
            RaiseOrClear(theEvent, false);
        }

        private void RaiseOrClear(IEvent theEvent, bool raise)
        {
            List<IEventPattern> eventEnabledList = null;
            lock (_eventManagerLock)
            {
                // Callbacks run after the lock is released, so a callback may subscribe or
                // unsubscribe without blocking.
                eventEnabledList = _listenedEvents.SelectMany(enabler => enabler.EventEnabledList.Where(pattern => pattern.IsEventPathMatching(theEvent.EventPath))).ToList();
            }

            bool callbackCalled = false;
            foreach (var eventEnabled in eventEnabledList)
            {
                if (raise)
                {
                    // Reset for each matching pattern, so the watchdog measures the event's
                    // duration from the last callback.
                    theEvent.Time = DateTime.Now;
                    if (eventEnabled.OnEventRaised != null)
                        eventEnabled.OnEventRaised(theEvent, new Utilities.EventArgs.EventRaisedContextEventArgs());
                }
                else if (eventEnabled.OnEventCancelled != null)
                    eventEnabled.OnEventCancelled(theEvent, new Utilities.EventArgs.EventCancelledContextEventArgs());
                // Set for every matching pattern, even one with no callback.
                callbackCalled = true;

                lock (_currentEvents)
                {
                    // Runs once per matching pattern. An event matching two patterns is added
                    // twice, and a later Clear matching the same two patterns removes both copies.
                    // OneShot events are never stored.
                    if (raise && theEvent.Duration != Event.Event.OneShot)
                        _currentEvents.Add(theEvent);
                    else
                        _currentEvents.Remove(theEvent);
                }
            }
            // Once the pattern callbacks have been called, we also call the OnEventRaised or OnEventCancelled
            // defined in the event itself.
            if (!callbackCalled)
                return;

            // When raise is true but the event has no OnEventRaised, no event callback is
            // called.
            if (raise && theEvent.OnEventRaised != null)
                theEvent.OnEventRaised(theEvent, new Utilities.EventArgs.EventRaisedContextEventArgs());
            else if (!raise && theEvent.OnEventCancelled != null)
                theEvent.OnEventCancelled(theEvent, new Utilities.EventArgs.EventCancelledContextEventArgs());
        }

        /// <summary>
        /// Guarded by locking the list itself, separately from _eventManagerLock, which guards
        /// _listenedEvents.
        /// </summary>
        private List<IEvent> _currentEvents = new List<IEvent>();
        private List<IEvent> CurrentEvents
        {
            get { return _currentEvents; }
        }
        private List<IEventEnabler> _listenedEvents = new List<IEventEnabler>();

        private object _eventManagerLock = new object();
    }
}
