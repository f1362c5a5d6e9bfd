/*
 * A state-machine edge that links a source state to a target state and listens on a shared
 * CustomEventManager for the events named in its event list. ActivateTransition subscribes OnEvent
 * to each recognized event. When one fires, the edge unsubscribes itself and tests its condition
 * delegate. If the condition holds, it runs its execution delegate, then raises StateChangeEvent
 * with a success flag. On a false condition or an exception it resubscribes and reports failure,
 * so it stays armed; after a successful execution it stays unsubscribed until ActivateTransition
 * is called again.
 */
using System;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxControllerSizer.Interface.ToBeRemoved;
using MELSALIO.PSxBuilder.Interface.ToBeRemoved;

namespace MELSALIO.PSxBuilder.Utilities
{
    public class StateTransition
    {
        /// <summary>
        /// Both state names are wrapped in GenericState, while the delegates, event manager and
        /// event list are stored as given without null checks. Nothing is subscribed here; the
        /// transition stays inert until ActivateTransition runs.
        /// </summary>
        public StateTransition(CustomEventManager eventHandlers, string currentState, string nextState, TransitionTemplateFunction transitionCondition, TransitionTemplateFunction transitionExecution, CustomEventList eventList)
        {
            EventHandlers = eventHandlers;
            TransitionCondition = transitionCondition;
            TransitionExecution = transitionExecution;
            CurrentState = new GenericState(currentState);
            NextState = new GenericState(nextState);
            EventList = eventList;
        }
        
        /// <summary>
        /// Two transitions are equal when both their source and target states compare equal under
        /// GenericState's ==; event lists, delegates and manager are ignored. Both operands are
        /// dereferenced, so a null operand throws NullReferenceException.
        /// </summary>
        public static bool operator == (StateTransition st1, StateTransition st2)
        {
            return ((st1.CurrentState == st2.CurrentState) && (st1.NextState == st2.NextState));
        }
        
        /// <summary>
        /// Equals and GetHashCode keep object's reference identity, so they can disagree with ==,
        /// which compares only the two states.
        /// </summary>
        public override bool Equals(object o) 
        {
            return base.Equals(o);
        }
        
        public override int GetHashCode() 
        {
            return base.GetHashCode();
        }
        
        /// <summary>
        /// True when either state differs, which is the exact negation of ==; it also dereferences
        /// both operands.
        /// </summary>
        public static bool operator != (StateTransition st1, StateTransition st2)
        {
            return ((st1.CurrentState != st2.CurrentState) || (st1.NextState != st2.NextState));
        }

        public GenericState CurrentState { get; private set; }
        public GenericState NextState { get; private set; }
        /// <summary>
        /// Each entry's Event name selects one manager event in SubscribeEvents and
        /// UnsubscribeEvents, so the list must not change between activation and deactivation.
        /// </summary>
        public CustomEventList EventList { get; private set; }
        public CustomEventManager EventHandlers { get; private set; }

        public TransitionTemplateFunction TransitionCondition { get; private set; }
        public TransitionTemplateFunction TransitionExecution { get; private set; }

        /// <summary>
        /// The whole list is scanned without stopping early, and any matching entry makes the
        /// result true. An empty list gives false.
        /// </summary>
        public bool HasNextStateEvent()
        {
            bool hasNextStateEvt = false;
            foreach (CustomEvent customEvent in EventList)
            {
                if (customEvent.Event == "NEXT_STATE_EVT")
                    hasNextStateEvt = true;
            }
            return hasNextStateEvt;
        }
        
        public void ActivateTransition()
        {
            SubscribeEvents();
        }
        
        public void DesactivateTransition()
        {
            UnsubscribeEvents();
        }

        /// <summary>
        /// Serves as the type of both the condition and the execution delegate; OnEvent discards
        /// the bool returned by the execution delegate.
        /// </summary>
        public delegate bool TransitionTemplateFunction(GenericEventArgs eventArgs);
        public delegate void StateChangeHandler(object sender, StateEventArgs eventArgs);
        
        /// <summary>
        /// Raised after every event OnEvent handles, carrying the source and target state names
        /// plus a flag that is true only when the execution delegate ran without throwing.
        /// </summary>
        public event StateChangeHandler StateChangeEvent;
        
        /// <summary>
        /// Maps each event name to the matching manager event and binds it to OnEvent. Names that
        /// match no case are skipped silently.
        /// </summary>
        protected virtual void SubscribeEvents()
        {
            foreach (CustomEvent customEvent in EventList)
            {
                switch(customEvent.Event)
                {
                    case "INIT_EVT": EventHandlers.InitEvent += new CustomEventManager.InitHandler(OnEvent); break;
                    case "INITIALIZED_EVT": EventHandlers.InitializedEvent += new CustomEventManager.InitializedHandler(OnEvent); break;
                    case "EXIT_EVT": EventHandlers.ExitEvent += new CustomEventManager.ExitHandler(OnEvent); break;
                    case "DESTROYED_EVT": EventHandlers.DestroyedEvent += new CustomEventManager.DestroyedHandler(OnEvent); break;
                    case "CREATE_NEW_EVT": EventHandlers.NewEvent += new CustomEventManager.NewHandler(OnEvent); break;
                    // The name NEW_EVT binds to LoadEvent, while CREATE_NEW_EVT binds to NewEvent;
                    // UnsubscribeEvents uses the same pairing, so removal finds the same event.
                    case "NEW_EVT": EventHandlers.LoadEvent += new CustomEventManager.LoadHandler(OnEvent); break;
                    case "LOADED_EVT": EventHandlers.LoadedEvent += new CustomEventManager.LoadedHandler(OnEvent); break;
                    case "SAVE_EVT": EventHandlers.SaveEvent += new CustomEventManager.SaveHandler(OnEvent); break;
                    case "SAVED_EVT": EventHandlers.SavedEvent += new CustomEventManager.SavedHandler(OnEvent); break;
                    case "NAVIGATE_EVT": EventHandlers.NavigateEvent += new CustomEventManager.NavigateHandler(OnEvent); break;
                    case "UI_CHANGED_EVT": EventHandlers.UIChangedEvent += new CustomEventManager.UIChangedHandler(OnEvent); break;
                    case "GENERATE_EVT": EventHandlers.GenerateEvent += new CustomEventManager.GenerateHandler(OnEvent); break;
                    case "GENERATED_EVT": EventHandlers.GeneratedEvent += new CustomEventManager.GeneratedHandler(OnEvent); break;
                    case "CLOSE_EVT": EventHandlers.CloseEvent += new CustomEventManager.CloseHandler(OnEvent); break;
                    case "CLOSED_EVT": EventHandlers.ClosedEvent += new CustomEventManager.ClosedHandler(OnEvent); break;    
                    case "BUILD_STATE_CHANGED_EVT": EventHandlers.BuildStateChangedEvent += new CustomEventManager.BuildStateChangedHandler(OnEvent); break;
                    case "COMPONENT_ACCESS_CHANGED_EVT": EventHandlers.ComponentAccessChangedEvent += new CustomEventManager.ComponentAccessChangedHandler(OnEvent); break;
                    case "NEXT_STATE_EVT": EventHandlers.NextStateEvent += new CustomEventManager.NextStateHandler(OnEvent); break;
                    case "STATE_CHANGED_EVT": EventHandlers.StateChangedEvent += new CustomEventManager.StateChangedHandler(OnEvent); break;

                    case "ERROR_EVT": EventHandlers.ErrorEvent += new CustomEventManager.ErrorHandler(OnEvent); break;
                }
            }
        }
        
        /// <summary>
        /// Mirrors the mapping in SubscribeEvents. A freshly built delegate can remove the earlier
        /// one because delegates compare equal when they share target and method.
        /// </summary>
        protected virtual void UnsubscribeEvents()
        {
            foreach (CustomEvent customEvent in EventList)
            {
                switch (customEvent.Event)
                {
                    case "INIT_EVT": EventHandlers.InitEvent -= new CustomEventManager.InitHandler(OnEvent); break;
                    case "INITIALIZED_EVT": EventHandlers.InitializedEvent -= new CustomEventManager.InitializedHandler(OnEvent); break;
                    case "EXIT_EVT": EventHandlers.ExitEvent -= new CustomEventManager.ExitHandler(OnEvent); break;
                    case "DESTROYED_EVT": EventHandlers.DestroyedEvent -= new CustomEventManager.DestroyedHandler(OnEvent); break;                    
                    case "CREATE_NEW_EVT": EventHandlers.NewEvent -= new CustomEventManager.NewHandler(OnEvent); break;
                    case "NEW_EVT": EventHandlers.LoadEvent -= new CustomEventManager.LoadHandler(OnEvent); break;
                    case "LOADED_EVT": EventHandlers.LoadedEvent -= new CustomEventManager.LoadedHandler(OnEvent); break;
                    case "SAVE_EVT": EventHandlers.SaveEvent -= new CustomEventManager.SaveHandler(OnEvent); break;
                    case "SAVED_EVT": EventHandlers.SavedEvent -= new CustomEventManager.SavedHandler(OnEvent); break;
                    case "NAVIGATE_EVT": EventHandlers.NavigateEvent -= new CustomEventManager.NavigateHandler(OnEvent); break;
                    case "UI_CHANGED_EVT": EventHandlers.UIChangedEvent -= new CustomEventManager.UIChangedHandler(OnEvent); break;
                    case "GENERATE_EVT": EventHandlers.GenerateEvent -= new CustomEventManager.GenerateHandler(OnEvent); break;
                    case "GENERATED_EVT": EventHandlers.GeneratedEvent -= new CustomEventManager.GeneratedHandler(OnEvent); break;
                    case "CLOSE_EVT": EventHandlers.CloseEvent -= new CustomEventManager.CloseHandler(OnEvent); break;
                    case "CLOSED_EVT": EventHandlers.ClosedEvent -= new CustomEventManager.ClosedHandler(OnEvent); break;
                    case "BUILD_STATE_CHANGED_EVT": EventHandlers.BuildStateChangedEvent -= new CustomEventManager.BuildStateChangedHandler(OnEvent); break;
                    case "COMPONENT_ACCESS_CHANGED_EVT": EventHandlers.ComponentAccessChangedEvent -= new CustomEventManager.ComponentAccessChangedHandler(OnEvent); break;
                    case "NEXT_STATE_EVT": EventHandlers.NextStateEvent -= new CustomEventManager.NextStateHandler(OnEvent); break;
                    case "STATE_CHANGED_EVT": EventHandlers.StateChangedEvent -= new CustomEventManager.StateChangedHandler(OnEvent); break;
                    case "ERROR_EVT": EventHandlers.ErrorEvent -= new CustomEventManager.ErrorHandler(OnEvent); break;                    
                }
            }
        }
        
        /// <summary>
        /// The listener check avoids invoking a null delegate; with no listener, the attempted
        /// transition is only logged at debug level.
        /// </summary>
        private void OnStateChange(StateEventArgs arg)
        {
            if (StateChangeEvent != null)                    
                StateChangeEvent(this, arg);
            else
                ApplicationContext.Logger.Debug(string.Format("No state change event for transition:{0}=>{1}",arg.PreviousState,arg.NewState));
        }
        
        protected void OnEvent(object sender, GenericEventArgs eventArgs)
        {
            try
            {
                // Unsubscribing first means events raised while the condition or execution
                // delegates run cannot re-enter this transition.
                DesactivateTransition();

                // When the condition is false, the transition is re-armed and failure is reported.
                if (TransitionCondition(eventArgs) == true)
                {                
                    try
                    {
                        TransitionExecution(eventArgs);
                        // On success the transition is left unsubscribed. For example, with source
                        // "Idle" and target "Loaded", listeners receive ("Idle", "Loaded", true).
                        OnStateChange(new StateEventArgs(CurrentState.ToString(),NextState.ToString(),true));
                    }
                    catch
                    {
                        // The execution delegate threw, and the exception is swallowed. The
                        // transition is re-armed and reports the same state pair with false.
                        ActivateTransition();
                        OnStateChange(new StateEventArgs(CurrentState.ToString(),NextState.ToString(),false));
                    }
                }
                else
                {
                    ActivateTransition();
                    OnStateChange(new StateEventArgs(CurrentState.ToString(),NextState.ToString(),false));
                }
            }
            catch
            {
                // Catches exceptions from unsubscribing, from the condition delegate, or from a
                // failure report. The exception is discarded, the transition is re-armed and false
                // is reported.
                ActivateTransition();
                OnStateChange(new StateEventArgs(CurrentState.ToString(),NextState.ToString(),false));
            }
        }      
    }
}
