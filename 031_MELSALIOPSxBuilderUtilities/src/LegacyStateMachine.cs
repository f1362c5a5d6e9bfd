/*
 * Drives a project lifecycle of initializing, loading, saving, closing, navigating, changing
 * component access and exiting as a state machine with string-named states, where IDLE_STATE is
 * the hub. Init registers named StateTransition objects, each holding a source and target state, a
 * guard delegate, a preparation delegate and a list of event names. It then arms the transitions
 * that leave the current state and subscribes OnStateChanged to them. Preparation delegates do the
 * model work through OldModel and the view model, and store a deferred notification in
 * send_event_delegate or error_event_delegate rather than raising it. OnStateChanged moves
 * CurrentState, re-arms the transitions of the new state and raises the state-changed event, then
 * runs and resets those stored delegates, so these fields are state shared between the preparers
 * and the callback.
 */
using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.ToBeRemoved;
using Stateless;
using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.Utilities
{
    /// <summary>
    /// Class for the statemachine inspired by the Stateless framework 
    /// <a href="https://github.com/nblumhardt/stateless/wiki">Stateless</a> 
    /// Yet too specific to be placed in common
    /// It also makes the use of log4net through Common
    /// </summary>
    public class LegacyStateMachine
    {
        /// <summary>
        /// The single state object for the machine. Init creates it and ChangeState then modifies
        /// it in place, so it is null until Init runs and GetCurrentState returns null before that.
        /// </summary>
        protected MELSALIO.PSxControllerSizer.Interface.ToBeRemoved.GenericState CurrentState; 
        /// <summary>
        /// Transitions keyed by a descriptive name such as "IDLE_STATE =&gt; LOADING_STATE". The
        /// names are only lookup keys: the source and target states come from the StateTransition
        /// itself.
        /// </summary>
        protected Dictionary<string, StateTransition> TransitionList;
        /// <summary>
        /// Receiver of every notification this class raises. The deferred delegates also pass it as
        /// the sender argument of each On...Event call.
        /// </summary>
        protected CustomEventManager EventHandlers;

        /// <summary>
        /// Model that the preparers initialize, load and save. prepare_saving_state passes this
        /// field by ref, so the view model may replace the instance.
        /// </summary>
        protected LegacyOldModelBase OldModel;
        /// <summary>
        /// May be null. Loading and saving skip it when it is null, but closing reads it without a
        /// check.
        /// </summary>
        protected LegacyViewModelBase _ViewModel;

        protected readonly ILogger log = ApplicationContext.Logger;
        private readonly IEnvironment _environment = ApplicationContext.Environment;

        #region Events and Functions
        /// <summary>
        /// Number of accepted state changes handled since OnStateChanged last reset it to zero. The
        /// send delegate fires only when the count is exactly 1.
        /// </summary>
        private int callCount;

        /// <summary>
        /// Holds the send delegate that the current OnStateChanged call has already invoked, and is
        /// set back to null at the end of each call.
        /// </summary>
        protected SendEventDelegateTemplateFunction previous_send_event_delegate;
        /// <summary>
        /// Deferred success notification, written by the preparers and by PrepareNextStateEvent.
        /// OnStateChanged invokes it at most once per call and then replaces it with a no-op.
        /// </summary>
        protected SendEventDelegateTemplateFunction send_event_delegate;
        /// <summary>
        /// Deferred failure notification, written by the preparers. OnStateChanged invokes it on
        /// every call, whether or not the transition was accepted, and then replaces it with a
        /// no-op.
        /// </summary>
        protected SendEventDelegateTemplateFunction error_event_delegate;

        /// <summary>
        /// Guard and preparation delegates take the event args and return a bool. Init reads these
        /// fields when it builds the diagram, so a subclass has to assign its own versions before
        /// calling Init for them to take effect.
        /// </summary>
        protected StateTransition.TransitionTemplateFunction default_delegate;
        protected StateTransition.TransitionTemplateFunction no_guard_condition;
        protected StateTransition.TransitionTemplateFunction check_initialisation_done;
        protected StateTransition.TransitionTemplateFunction check_loading_possible;
        protected StateTransition.TransitionTemplateFunction check_loading_done;
        protected StateTransition.TransitionTemplateFunction check_saving_possible;
        protected StateTransition.TransitionTemplateFunction check_saving_done;
        protected StateTransition.TransitionTemplateFunction check_closing_possible;
        protected StateTransition.TransitionTemplateFunction check_closing_done;
        protected StateTransition.TransitionTemplateFunction check_show_gui_possible;
        protected StateTransition.TransitionTemplateFunction check_gui_content_ok;
        protected StateTransition.TransitionTemplateFunction check_exiting_possible;
        protected StateTransition.TransitionTemplateFunction check_exiting_done;
        protected StateTransition.TransitionTemplateFunction check_component_access_can_be_changed;
        protected StateTransition.TransitionTemplateFunction no_action;
        protected StateTransition.TransitionTemplateFunction prepare_initializing_state;
        protected StateTransition.TransitionTemplateFunction prepare_idle_state;
        protected StateTransition.TransitionTemplateFunction prepare_loading_state;
        protected StateTransition.TransitionTemplateFunction prepare_saving_state;
        protected StateTransition.TransitionTemplateFunction prepare_closing_state;
        protected StateTransition.TransitionTemplateFunction prepare_show_gui_state;
        protected StateTransition.TransitionTemplateFunction prepare_exiting_state;
        protected StateTransition.TransitionTemplateFunction prepare_uninitialized_state;
        protected StateTransition.TransitionTemplateFunction prepare_changing_component_access_state;

        /// <summary>
        /// Only stores the dependencies and builds the delegates. The transition list is created
        /// empty at the end and filled by Init.
        /// </summary>
        public LegacyStateMachine(CustomEventManager eventHandlers, LegacyOldModelBase oldModel, LegacyViewModelBase viewModel)
        {
            EventHandlers = eventHandlers;
            OldModel = oldModel;
            _ViewModel = viewModel;

            // Starts as a no-op so that OnStateChanged can always invoke the field without a null
            // check.
            send_event_delegate = () => { };

            // Both fields start as the same no-op instance, and each preparer later assigns a new
            // delegate to one of them.
            error_event_delegate = send_event_delegate;

            // Accepts any args, including null, and returns true. Every guard and the preparers
            // that do no model work share this one instance.
            default_delegate = ((args) => true);
            no_guard_condition = default_delegate;
            check_initialisation_done = default_delegate;
            check_loading_possible = default_delegate;
            check_loading_done = default_delegate;
            check_saving_possible = default_delegate;
            check_saving_done = default_delegate;
            check_closing_possible = default_delegate;
            check_closing_done = default_delegate;
            check_show_gui_possible = default_delegate;
            check_gui_content_ok = default_delegate;
            check_exiting_possible = default_delegate;
            check_exiting_done = default_delegate;
            check_component_access_can_be_changed = default_delegate;
            no_action = default_delegate;
            // Initializing needs BuilderFileEventArgs. For example, args of another type give null
            // from the as cast, which queues a LOADING_FAILED_INVALID_INPUT error. Otherwise the
            // result of OldModel.Init on the file name chooses between an initialized notification
            // and a BUILDING error, and an exception also queues BUILDING. The preparer returns
            // true in every case, so failure is reported only through the queued error delegate.
            prepare_initializing_state = (args) =>
            {
                try
                {
                    MELSALIO.PSxBuilder.Interface.ToBeRemoved.BuilderFileEventArgs file = args as MELSALIO.PSxBuilder.Interface.ToBeRemoved.BuilderFileEventArgs;
                    if (file != null)
                    {
                        if (this.OldModel.Init(file.FileName))
                        {
                            this.send_event_delegate = delegate()
                            {
                                // The captured file args are forwarded unchanged to the listeners.
                                EventHandlers.OnInitializedEvent(EventHandlers, file);
                            };
                        }
                        else
                        {
                            error_event_delegate = delegate()
                            {
                                EventHandlers.OnErrorEvent(EventHandlers, new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.BUILDING));
                            };
                        }
                    }
                    else
                    {
                        error_event_delegate = delegate()
                        {
                            EventHandlers.OnErrorEvent(EventHandlers, new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.LOADING_FAILED_INVALID_INPUT));
                        };
                    }
                }
                catch
                {
                    error_event_delegate = delegate()
                    {
                        EventHandlers.OnErrorEvent(EventHandlers, new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.BUILDING));
                    };
                }

                return true;
            };

            prepare_idle_state = default_delegate;

            // Makes the same input check as initializing, but calls OldModel.Load. On success it
            // pushes the loaded model into the view model before queuing the loaded notification.
            prepare_loading_state = (args) =>
            {
                try
                {
                    MELSALIO.PSxBuilder.Interface.ToBeRemoved.BuilderFileEventArgs file = args as MELSALIO.PSxBuilder.Interface.ToBeRemoved.BuilderFileEventArgs;
                    if (file != null)
                    {
                        log.Debug("Load oldModel :" + file.FileName);
                        if (this.OldModel.Load(file.FileName))
                        {
                            // Without a view model, the model is still loaded and the loaded
                            // notification is still queued.
                            if (_ViewModel != null)
                            {
                                // LoadDataModel runs before AllPropertiesChanged so that the
                                // change notification reflects the newly loaded data.
                                _ViewModel.LoadDataModel(OldModel);
                                _ViewModel.AllPropertiesChanged();
                            }

                            log.Debug(file.FileName + " Loaded");
                            this.send_event_delegate = delegate() { EventHandlers.OnLoadedEvent(EventHandlers, file); };
                        }
                        else
                        {
                            error_event_delegate = delegate()
                            {
                                // This log line runs when the delegate is invoked, not at the
                                // moment the load fails.
                                log.Debug(file.FileName + " could not be loaded");
                                EventHandlers.OnErrorEvent(EventHandlers, new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.BUILDING));
                            };
                        }
                    }
                    else
                    {
                        error_event_delegate = delegate()
                        {
                            EventHandlers.OnErrorEvent(EventHandlers, new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.LOADING_FAILED_INVALID_INPUT));
                        };
                    }

                }
                catch
                {
                    
                    error_event_delegate = delegate()
                    {
                        // The local file variable is out of scope in the catch block, so the args
                        // are type-tested again to find the file name for the log.
                        if (args is MELSALIO.PSxBuilder.Interface.ToBeRemoved.BuilderFileEventArgs)
                            log.Debug((args as MELSALIO.PSxBuilder.Interface.ToBeRemoved.BuilderFileEventArgs).FileName + " could not be loaded");
                        EventHandlers.OnErrorEvent(EventHandlers, new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.BUILDING));

                    };
                }

                return true;
            };
            
            // Copies the view model's data into OldModel first, then writes the file. Because
            // SaveDataModel receives the field by ref, Save is called on whatever instance
            // OldModel holds after that call. A failed or throwing save queues SAVING_IMPOSSIBLE,
            // and args that are not BuilderFileEventArgs queue LOADING_FAILED_INVALID_INPUT, the
            // same code as the loading path.
            prepare_saving_state = (args) =>
            {
                try
                {
                    MELSALIO.PSxBuilder.Interface.ToBeRemoved.BuilderFileEventArgs file = args as MELSALIO.PSxBuilder.Interface.ToBeRemoved.BuilderFileEventArgs;
                    if (file != null)
                    {
                        if (_ViewModel != null)
                        {
                            _ViewModel.SaveDataModel(ref OldModel);
                        }

                        // The result of Save alone chooses between the saved notification and
                        // SAVING_IMPOSSIBLE.
                        if (OldModel.Save(file.FileName))
                        {
                            send_event_delegate = delegate()
                            {
                                EventHandlers.OnSavedEvent(EventHandlers, file);
                            };
                        }
                        else
                        {
                            error_event_delegate = delegate()
                            {
                                EventHandlers.OnErrorEvent(EventHandlers,
                                    new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.SAVING_IMPOSSIBLE));
                            };
                        }
                    }
                    else
                    {
                        error_event_delegate = delegate()
                        {
                            EventHandlers.OnErrorEvent(EventHandlers, new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.LOADING_FAILED_INVALID_INPUT));
                        };
                    }

                }
                catch
                {
                    error_event_delegate = delegate()
                    {
                        EventHandlers.OnErrorEvent(EventHandlers, new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.SAVING_IMPOSSIBLE));
                    };
                }

                return true;
            };

            // CanCloseProject chooses between a closed notification and a CLOSING_IMPOSSIBLE
            // error. Any exception thrown while reading it, including one caused by a null view
            // model, queues CLOSING_FAILED instead. Every path returns true.
            prepare_closing_state = (args) => 
            {
                try
                {
                    if (_ViewModel.CanCloseProject)
                    {
                        this.send_event_delegate = delegate()
                        {
                            // The original args are forwarded whatever their type, since closing
                            // does not use a file name.
                            EventHandlers.OnClosedEvent(EventHandlers, args);
                        };
                        return true;
                    }
                    else
                    {
                        error_event_delegate = delegate()
                        {
                            EventHandlers.OnErrorEvent(EventHandlers, new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.CLOSING_IMPOSSIBLE));
                        };
                    }

                }
                catch
                {
                    error_event_delegate = delegate()
                    {
                        EventHandlers.OnErrorEvent(EventHandlers, new MELSALIO.PSxBuilder.Interface.ToBeRemoved.SizerErrorEventArgs(SizerErrorEventArgs.ERROR_TYPE.CLOSING_FAILED));
                    };
                }

                return true;
            };

            prepare_show_gui_state = default_delegate;
            
            
            // Exiting always queues the destroyed notification with the args it was given, and
            // does no check or model work here.
            prepare_exiting_state = (eventArgs) =>
            {
                send_event_delegate = delegate()
                {
                    EventHandlers.OnDestroyedEvent(EventHandlers, eventArgs);
                };

                return true;
            };

            prepare_uninitialized_state = default_delegate;
            
            
            // Ignores its args and always queues a component-access-changed notification carrying
            // the CHANGED value.
            prepare_changing_component_access_state = (eventArgs) =>
            {
                send_event_delegate = delegate()
                {
                    EventHandlers.OnComponentAccessChangedEvent(EventHandlers, new ComponentAccessEventArgs(ComponentAccessEventArgs.COMPONENT_ACCESS.CHANGED));
                };

                return true;
            };

            TransitionList = new Dictionary<string, StateTransition>();
        }

        /// <summary>
        /// Shared signature of the send, error and previous-send fields. It takes no arguments and
        /// returns nothing, so each stored delegate captures the data it needs.
        /// </summary>
        public delegate void SendEventDelegateTemplateFunction();
        #endregion

        #region define STATE Diagram
        /// <summary>
        /// Until Init runs, TransitionList is empty and CurrentState is null. The order of the
        /// AddTransition calls does not affect which transitions are armed, because arming filters
        /// by source state.
        /// </summary>
        public virtual void Init()
        {
            #region Diagram
            // Only INIT_EVT is listed and no guard applies. The preparer does the model
            // initialization.
            AddTransition("NOT_INITIALIZED_STATE => INITIALIZING_STATE",
                               new StateTransition(EventHandlers, 
                                                    "NOT_INITIALIZED_STATE",
                                                    "INITIALIZING_STATE",
                                                    no_guard_condition,
                                                    prepare_initializing_state,
                                                    new CustomEventList()
                                                    {"INIT_EVT"}
                                                    ));

            AddTransition("INITIALIZING_STATE => IDLE_STATE",
                               new StateTransition(EventHandlers, 
                                                    "INITIALIZING_STATE",
                                                    "IDLE_STATE",
                                                    check_initialisation_done,
                                                    prepare_idle_state,
                                                    new CustomEventList() {"INITIALIZED_EVT"}));

            // Each operation leaves IDLE_STATE through a transition whose preparer does the work,
            // and returns to IDLE_STATE on the matching completion event, such as LOADED_EVT.
            AddTransition("IDLE_STATE => LOADING_STATE", 
                               new StateTransition(EventHandlers, 
                                                    "IDLE_STATE", 
                                                    "LOADING_STATE",
                                                    check_loading_possible, 
                                                    prepare_loading_state,
                                                    new CustomEventList() {"NEW_EVT"}));

            AddTransition("LOADING_STATE => IDLE_STATE",
                               new StateTransition(EventHandlers, 
                                                    "LOADING_STATE", 
                                                    "IDLE_STATE",
                                                    check_loading_done, 
                                                    prepare_idle_state,
                                                    new CustomEventList() {"LOADED_EVT"}));

            // In this diagram, only loading has an ERROR_EVT path back to idle. Saving and closing
            // return only on SAVED_EVT and CLOSED_EVT.
            AddTransition("LOADING_STATE (error) => IDLE_STATE",
                new StateTransition(EventHandlers,
                                    "LOADING_STATE",
                                    "IDLE_STATE",
                                    no_guard_condition,
                                    prepare_idle_state,
                                    new CustomEventList() {"ERROR_EVT"}));

            AddTransition("IDLE_STATE => SAVING_STATE",
                                new StateTransition(EventHandlers,
                                                    "IDLE_STATE", 
                                                    "SAVING_STATE",
                                                    check_saving_possible, 
                                                    prepare_saving_state,
                                                    new CustomEventList() {"SAVE_EVT"}));

            AddTransition("SAVING_STATE => IDLE_STATE",
                                new StateTransition(EventHandlers,
                                                    "SAVING_STATE", 
                                                    "IDLE_STATE",
                                                    check_saving_done, 
                                                    prepare_idle_state,
                                                    new CustomEventList() {"SAVED_EVT" }));

            AddTransition("IDLE_STATE => CLOSING_STATE",
                                new StateTransition(EventHandlers,
                                                    "IDLE_STATE", 
                                                    "CLOSING_STATE",
                                                    check_closing_possible, 
                                                    prepare_closing_state,
                                                    new CustomEventList() {"CLOSE_EVT"}));

            AddTransition("CLOSING_STATE => IDLE_STATE",
                                new StateTransition(EventHandlers,
                                                    "CLOSING_STATE", 
                                                    "IDLE_STATE",
                                                    check_closing_done, 
                                                    prepare_idle_state,
                                                    new CustomEventList() {"CLOSED_EVT" }));
                                    
            AddTransition("IDLE_STATE => NAVIGATING_TO_UI_STATE",
                                new StateTransition(EventHandlers,
                                                    "IDLE_STATE", 
                                                    "NAVIGATING_TO_UI_STATE",
                                                    check_show_gui_possible, 
                                                    prepare_show_gui_state,
                                                    new CustomEventList() {"NAVIGATE_EVT" }));

            AddTransition("NAVIGATING_TO_UI_STATE => IDLE_STATE",
                                new StateTransition(EventHandlers,
                                                    "NAVIGATING_TO_UI_STATE",
                                                    "IDLE_STATE",
                                                    check_gui_content_ok, 
                                                    prepare_idle_state,
                                                    new CustomEventList() {"UI_CHANGED_EVT" }));

            // Unlike most transitions out of IDLE_STATE, this one has no guard. Its guard is
            // applied on the way back instead.
            AddTransition("IDLE_STATE => CHANGING_COMPONENT_ACCESS_STATE",
                                new StateTransition(EventHandlers,
                                                    "IDLE_STATE",
                                                    "CHANGING_COMPONENT_ACCESS_STATE",
                                                    no_guard_condition,
                                                    prepare_changing_component_access_state,
                                                    new CustomEventList(){"BUILD_STATE_CHANGED_EVT"}));

            AddTransition("CHANGING_COMPONENT_ACCESS_STATE => IDLE_STATE",
                                new StateTransition(EventHandlers,
                                                    "CHANGING_COMPONENT_ACCESS_STATE",
                                                    "IDLE_STATE",
                                                    check_component_access_can_be_changed,
                                                    prepare_idle_state,
                                                    new CustomEventList() {"COMPONENT_ACCESS_CHANGED_EVT" }));

            AddTransition("IDLE_STATE => EXITING_STATE",
                                new StateTransition(EventHandlers,
                                                    "IDLE_STATE", 
                                                    "EXITING_STATE",
                                                    check_exiting_possible, 
                                                    prepare_exiting_state,
                                                    new CustomEventList() {"EXIT_EVT" }));

            // Closes the cycle: after DESTROYED_EVT the machine is back in NOT_INITIALIZED_STATE
            // and the INIT_EVT transition can run again.
            AddTransition("EXITING_STATE => NOT_INITIALIZED_STATE",
                new StateTransition(EventHandlers,
                                    "EXITING_STATE", 
                                    "NOT_INITIALIZED_STATE",
                                    check_exiting_done, 
                                    prepare_uninitialized_state,
                                    new CustomEventList() {"DESTROYED_EVT"}));

            #endregion

            // Transitions are later matched against this object with ==.
            CurrentState = new MELSALIO.PSxControllerSizer.Interface.ToBeRemoved.GenericState("NOT_INITIALIZED_STATE");
            // Arms only the transitions whose source equals NOT_INITIALIZED_STATE, and subscribes
            // OnStateChanged to them.
            ActivateAllTransitionsForState(CurrentState);

            // Directly set exiting state
            TransitionList["EXITING_STATE => NOT_INITIALIZED_STATE"].TransitionExecution(new GenericEventArgs());
        }

        #region DIagram handling
        /// <summary>
        /// Returns the live object, not a copy, so its contents change on each accepted transition.
        /// </summary>
        public MELSALIO.PSxControllerSizer.Interface.ToBeRemoved.GenericState GetCurrentState()
        {
            return CurrentState;
        }

        /// <summary>
        /// A duplicate name is logged as an error and the first transition is kept. The new one is
        /// dropped without being armed.
        /// </summary>
        public void AddTransition(string name, StateTransition stateTransition)
        {
            if(!TransitionList.ContainsKey(name))
                TransitionList.Add(name, stateTransition);
            else
            {
                log.Error("2 identical transition names have been added");
            }
        }

        /// <summary>
        /// Deactivates the transition before removing it from the list. An unknown name does
        /// nothing.
        /// </summary>
        public void RemoveTransition(string name)
        {
            if (TransitionList.ContainsKey(name))
            {
                TransitionList[name].DesactivateTransition();
                TransitionList.Remove(name);
            }
        }

        /// <summary>
        /// The replacement is only stored. It is armed when ActivateAllTransitionsForState next
        /// runs for its source state.
        /// </summary>
        public void UpdateTransition(string name, StateTransition newStateTransition)
        {
            RemoveTransition(name);
            AddTransition(name, newStateTransition);
        }

        /// <summary>
        /// Arms and subscribes every transition whose source equals the given state. It is paired
        /// with DesactivateAllTransitionsForState in OnStateChanged, so each entry into a state
        /// subscribes OnStateChanged once.
        /// </summary>
        protected void ActivateAllTransitionsForState(MELSALIO.PSxControllerSizer.Interface.ToBeRemoved.GenericState state)
        {
            foreach (var transition in TransitionList)
            {
                if (transition.Value.CurrentState == state)
                {
                    transition.Value.ActivateTransition();
                    transition.Value.StateChangeEvent += OnStateChanged;
                }
            }
        }

        /// <summary>
        /// Mirror of ActivateAllTransitionsForState. It has to run while CurrentState still equals
        /// the old state, or the filter would pick the wrong transitions.
        /// </summary>
        private void DesactivateAllTransitionsForState(MELSALIO.PSxControllerSizer.Interface.ToBeRemoved.GenericState state)
        {
            foreach (var transition in TransitionList)
            {
                if (transition.Value.CurrentState == state)
                {
                    transition.Value.DesactivateTransition();
                    transition.Value.StateChangeEvent -= OnStateChanged;
                }
            }
        }

        /// <summary>
        /// Runs after CurrentState has moved. If any transition leaving the new state reports
        /// HasNextStateEvent, send_event_delegate is replaced by a next-state notification,
        /// overwriting whatever a preparer stored. The first match ends the search, so at most one
        /// next-state event is queued.
        /// </summary>
        private void PrepareNextStateEvent()
        {
            foreach (KeyValuePair<string, StateTransition> transition in TransitionList)
            {
                if (transition.Value.CurrentState == CurrentState && transition.Value.HasNextStateEvent())
                {
                    send_event_delegate = delegate(){ EventHandlers.OnNextStateEvent(EventHandlers, new GenericEventArgs()); };
                    break;
                }
            }
        }

        #region Events callBacks

        /// <summary>
        /// Handles a transition's StateChangeEvent. When the condition is false nothing moves, but
        /// the queued error delegate still runs and all the deferred delegates are reset.
        /// </summary>
        protected void OnStateChanged(object sender, StateEventArgs stateEventArgs)
        {
            if (stateEventArgs.TransitionCondition)
            {

                // The order matters: disarm the old state's transitions while CurrentState still
                // names that state, change the state, queue any next-state event, then arm the new
                // state's transitions.
                DesactivateAllTransitionsForState(CurrentState);
                CurrentState.ChangeState(stateEventArgs.NewState);
                PrepareNextStateEvent();
                ActivateAllTransitionsForState(CurrentState);

                // Listeners see the state change before the deferred success notification, which
                // is sent afterwards.
                EventHandlers.OnStateChangedEvent(this,
                    new StateEventArgs(stateEventArgs.PreviousState, stateEventArgs.NewState,
                        stateEventArgs.TransitionCondition));
                // For example, a first call raises callCount to 1 and the send delegate fires. If
                // that delegate causes OnStateChanged to be entered again before the outer call
                // resets the counter, the inner call sees 2 and does not fire its own send
                // delegate.
                callCount++;

                // causes problem in case of ServicePack because send_event_delegate is still assigned
                if (send_event_delegate != previous_send_event_delegate && callCount == 1)
                {
                    // Recorded before the invocation, so a nested call sees this delegate as
                    // already sent.
                    previous_send_event_delegate = send_event_delegate;
                    send_event_delegate();
                }
            }

            // Runs after any success notification, so if both were queued the error is reported
            // second. With nothing queued it is the no-op.
            error_event_delegate();
            // Cleared on every path through the method, so the next transition starts with a count
            // of zero.
            callCount = 0;

            // Reset member Method pointers to its default methode to avoid callback overlapting
            previous_send_event_delegate = null;
            send_event_delegate = () => { };
            error_event_delegate = () => { };
        }

        #endregion //Events
        #endregion //DIagram Handling
        #endregion
    }
}
