using System;
using System.Collections.Generic;
using System.Threading;
using JaldaVex.Business.Interfaces;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Events;

namespace JaldaVex.Business
{
    /// <summary>Base class for generic state machine functionality.
    /// It uses a state machine component and implements the ISfsSdkStateMachine interface.
    /// This class does not implement functionality associated with XML configuration.
    /// </summary>
    public class JaldaVexStateMachine<T> : IJaldaVexStateMachine<T>
    {
        /// <summary>
        /// Exposes the IEventBroker interface to manage the communication. 
        /// </summary>
        /// <value>The event broker.</value>
        public IEventBroker EventBroker
        {
            get { return this.eventBroker; }
            set { this.eventBroker = value; }
        }

        /// <summary>
        /// Occurs when an event is processed.
        /// </summary>
        public event JaldaVexTransitionCompletedEventHandler TransitionCompleted;

        #region attributes

        private StateMachineRelaxed4JaldaVex innerStateMachine; // The ALVATRO state machine for event processing
        private Dictionary<int, IJaldaVexState<T>> states; // In order to iterate on the list of states 
        private IEventBroker eventBroker; // holds the value set for the EventBroker property.
        private string transitionCompletedEventSubject; // holds the value set for the TransitionCompletedEventSubject property.
        private object lockObject = new object(); // Lock object needed for ensuring unity of execution

        #endregion

        // The dictionary that associates a friendly string identifier to the hash code of a string identifier.
        private Dictionary<int, string> _ID = new Dictionary<int, string>();

        /// <summary>
        /// Base constructor that creates an <see cref="JaldaVexStateMachine"/>
        /// </summary>
        public JaldaVexStateMachine()
        {
            // The inner machine is created and its completion event hooked before any state
            // exists, so every transition added later reports through this instance.
            this.innerStateMachine = new StateMachineRelaxed4JaldaVex();
            this.innerStateMachine.TransitionCompleted += this.innerStateMachine_TransitionCompleted;
            this.states = new Dictionary<int, IJaldaVexState<T>>();
        }

        /// <summary>
        /// Constructor that takes an IEventBroker as parameter and initializes the <see cref="JaldaVexStateMachine"/>
        /// </summary>
        /// <param name="eventBroker">Instance of IEventBroker</param>
        public JaldaVexStateMachine(IEventBroker eventBroker)
            : this()
        {
            this.eventBroker = eventBroker;
        }

        /// <summary>
        /// Is triggered when the transition has been executed. 
        /// </summary>
        /// <remarks>Basically, this is the JaldaVex represation of the associated event and the result of the event.</remarks>
        /// <param name="sender"><see cref="StateMachineRelaxed4JaldaVex"/> that triggered the event.</param>
        /// <param name="e">Event description object <see cref="TransitionCompletedEventArgs"/>.</param>
        private void innerStateMachine_TransitionCompleted(object sender, Sanford.StateMachineToolkit.TransitionCompletedEventArgs e)
        {
            if (this.TransitionCompleted != null)
            {
                // Re-raised with this wrapper as sender, so subscribers and the broker publisher
                // registered under TransitionCompleted see the JaldaVex machine rather than the inner
                // toolkit machine.
                this.TransitionCompleted(this, new JaldaVexTransitionCompletedEventArgs(e.StateID, e.EventID, e.ActionResult, e.Error));
            }
        }

        /// <summary>
        /// Defines the initial state of the state machine. 
        /// </summary>
        /// <remarks>Used when the state machine is not parameterized through the XML configuration</remarks>
        /// <param name="startState">Reference to a state that will be the initial state</param>
        /// <exception cref="System.NotSupportedException">the state does not belong to the state machine</exception>
        public void Initialize(IJaldaVexState<T> startState)
        {
            lock (this.lockObject)
            {
                // Membership is checked by value equality over the dictionary values, so a state
                // built by another machine is rejected here instead of failing inside the toolkit.
                if (!this.states.ContainsValue(startState))
                {
                    throw new NotSupportedException(Messages.StartStateDoesNotBelongToThisMachine);
                }

                // The cast assumes the state was created by AddState, which always builds an
                // JaldaVexState; any other implementation gives null and the access throws.
                this.innerStateMachine.PublicInitialize(((startState) as JaldaVexState<T>).innerState);
            }
        }

        /// <summary>
        /// Defines the initial state of the state machine. 
        /// </summary>
        /// <remarks>Used when the state machine is not parameterized through the XML configuration</remarks>
        /// <param name="stateID">The reference of the state startState.idInternal where startState.idInternal.GetHashCode() == stateID.</param>
        /// <exception cref="System.NotSupportedException">the int ID parameter does not correspond to a known state.</exception>
        public void Initialize(int stateID)
        {
            // An unknown ID throws KeyNotFoundException from the dictionary, not the
            // NotSupportedException the overload above throws.
            this.Initialize(this.states[stateID]);
        }

        /// <summary>
        /// Sends an event to the state machine
        /// </summary>
        /// <param name="eventID">ID of the event</param>
        public void Transition(int eventID)
        {
            // Send only queues the event; Execute runs it on this thread, and the lock keeps
            // queueing and processing of one event from interleaving with another caller.
            lock (this.lockObject)
            {
                this.innerStateMachine.Send(eventID);
                this.innerStateMachine.Execute();
            }
        }

        /// <summary>
        /// Sends an event to the state machine
        /// </summary>
        /// <param name="eventID">ID of the event</param>
        public void Transition(string eventID)
        {
            // A null or empty event name is ignored silently rather than reported.
            if (String.IsNullOrEmpty(eventID))
            {
                return;
            }

            // String IDs are matched by hash code, so two names with the same hash reach the same
            // transition; the same hashing must be used when the transition is added.
            this.Transition(eventID.GetHashCode());
        }

        /// <summary>
        /// Sends an event with parameters to the state machine.
        /// </summary>
        /// <param name="eventID">ID of the event</param>
        /// <param name="args">The associated parameters</param>
        public void Transition(int eventID, object[] args)
        {
            lock (this.lockObject)
            {
                this.innerStateMachine.Send(eventID, args);
                this.innerStateMachine.Execute();
            }
        }

        /// <summary>
        /// Sends an event with parameters to the state machine.
        /// </summary>
        /// <param name="eventID">ID of the event</param>
        /// <param name="args">The associated parameters</param>
        public void Transition(string eventID, object[] args)
        {
            if (String.IsNullOrEmpty(eventID))
            {
                return;
            }

            this.Transition(eventID.GetHashCode(), args);
        }

        /// <summary>
        /// Gets the system current state.
        /// </summary>
        /// <value>The instance of the current state</value>
        public IJaldaVexState<T> CurrentState
        {
            get
            {
                // Null until Initialize has run.
                if (this.innerStateMachine.PublicCurrentState != null)
                {
                    return (JaldaVexState<T>)this.innerStateMachine.PublicCurrentState.Data;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the <see cref="System.Collections.Generic.Dictionary{System.Int32, JaldaVex.Business.Interfaces.IJaldaVexState{T}}"/> that associates the hash code of a string ID with a state.
        /// </summary>
        /// <value>The states of the state machine.</value>
        public Dictionary<int, IJaldaVexState<T>> States
        {
            get
            {
                // A copy is returned, so callers cannot add or remove states behind the machine's
                // back; the state objects themselves are shared.
                return new Dictionary<int, IJaldaVexState<T>>(this.states);
            }
        }

        /// <summary>
        /// Gets or sets the subject under which the TransitionCompleted event is published on the event broker.
        /// </summary>
        /// <value>The event subject.</value>
        public string TransitionCompletedEventSubject
        {
            get
            {
                return this.transitionCompletedEventSubject;
            }

            set
            {
                // The broker must be set before a subject is assigned, because both unregistering
                // and registering go through it.
                Requires.NotNull(this.eventBroker, "Event Broker");

                if (value != this.transitionCompletedEventSubject)
                {
                    if (!String.IsNullOrEmpty(this.transitionCompletedEventSubject) || String.IsNullOrWhiteSpace(this.transitionCompletedEventSubject))
                    {
                        if (this.transitionCompletedEventSubject != null)
                        {
                            this.eventBroker.UnregisterPublisher(this.transitionCompletedEventSubject, this, "TransitionCompleted");
                        }
                    }
                }

                if (!String.IsNullOrWhiteSpace(value))
                {
                    // The publisher is registered under the new subject and the subject stored
                    // only after the old one has been unregistered, so the event is published
                    // under one subject at a time.
                    this.eventBroker.RegisterPublisher(value, this, "TransitionCompleted");
                    this.transitionCompletedEventSubject = value;
                }
            }
        }

        #region Methods for configuration

        /// <summary>
        /// Method that adds a state to the list of states
        /// </summary>
        /// <param name="data">Data associated to the state</param>
        /// <param name="entryHandler">References the method to be executed when the state is entered</param>
        /// <param name="exitHandler">References the method to be executed when the state is exited</param>
        /// <param name="stateID">The string ID associated to the state</param>
        /// <returns>The state that has been inserted in the dictionary</returns>
        public IJaldaVexState<T> AddState(int stateID, T data, JaldaVexEntryHandler<T> entryHandler, JaldaVexExitHandler<T> exitHandler)
        {
            IJaldaVexState<T> myJaldaVexState = new JaldaVexState<T>(stateID, data, entryHandler, exitHandler);
            // Adding an ID twice throws ArgumentException from the dictionary.
            this.states.Add(stateID, myJaldaVexState);
            return myJaldaVexState;
        }

        /// <summary>
        /// Method that creates and adds a transition between two states.
        /// </summary>
        /// <param name="transitionID">The ID for the transition.</param>
        /// <param name="sourceState">Reference to the source state.</param>
        /// <param name="destinationState">Reference to the destination state.</param>
        /// <exception cref="System.NotSupportedException">The states do not belong to the state machine.</exception>
        public void AddTransition(int transitionID, IJaldaVexState<T> sourceState, IJaldaVexState<T> destinationState)
        {
            if (!this.states.ContainsValue(sourceState) || !this.states.ContainsValue(destinationState))
            {
                throw new NotSupportedException(Messages.SourceOrDestinationStateDoesNotBelongToThisMachine);
            }

            // Creation of the transition that will be passed to the state machine
            Sanford.StateMachineToolkit.Transition t = new Sanford.StateMachineToolkit.Transition(((destinationState as JaldaVexState<T>).innerState));
            // Addition of a default action
            t.Actions.Add(TransitionAction);
            // Actual insertion in the dictionary of transitions
            (sourceState as JaldaVexState<T>).innerState.Transitions.Add(transitionID, t);
        }

        /// <summary>
        /// Method that creates and adds a transition between two states.
        /// </summary>
        /// <param name="transitionID">The ID of the transition.</param>
        /// <param name="sourceStateID">The source state ID.</param>
        /// <param name="destinationStateID">The destination state ID.</param>
        /// <exception cref="System.NotSupportedException">The states do not belong to the state machine.</exception>
        public void AddTransition(int transitionID, int sourceStateID, int destinationStateID)
        {
            this.AddTransition(transitionID, this.states[sourceStateID], this.states[destinationStateID]);
        }

        /// <summary>
        /// Method that creates and adds a transition between two states with a guard.
        /// </summary>
        /// <remarks>Still does not support action</remarks>
        /// <param name="transitionID">The ID of the transition.</param>
        /// <param name="sourceState">Reference to the source state.</param>
        /// <param name="destinationState">Reference to the destination state.</param>
        /// <param name="guard">Method that indicates whether the transition will be executed.</param>
        /// <exception cref="System.NotSupportedException">The states do not belong to the state machine.</exception>
        public void AddTransition(int transitionID, JaldaVexGuardHandler guard, IJaldaVexState<T> sourceState, IJaldaVexState<T> destinationState)
        {
            if (!this.states.ContainsValue(sourceState) || !this.states.ContainsValue(destinationState))
            {
                throw new NotSupportedException(Messages.SourceOrDestinationStateDoesNotBelongToThisMachine);
            }

            // Creation of the transition that will be passed to the state machine
            Sanford.StateMachineToolkit.Transition t = new Sanford.StateMachineToolkit.Transition(
                    guard.Invoke,
                    ((destinationState as JaldaVexState<T>).innerState));
            // Addition of a default action in charge of the creation of the JaldaVexTransitionCompletedEventArgs
            t.Actions.Add(this.TransitionAction);
            // Actual insertion in the dictionary of transitions
            (sourceState as JaldaVexState<T>).innerState.Transitions.Add(transitionID, t);
        }

        /// <summary>
        /// Method that creates and adds a transition between two states with a guard.
        /// </summary>
        /// <remarks>Still does not support action.</remarks>
        /// <param name="transitionID">The ID of the transition.</param>
        /// <param name="sourceStateID">The source state ID.</param>
        /// <param name="destinationStateID">The destination state ID.</param>
        /// <param name="guard">Method that indicates whether the transition will be executed.</param>
        /// <exception cref="System.NotSupportedException">The states do not belong to the state machine.</exception>
        public void AddTransition(int transitionID, JaldaVexGuardHandler guard, int sourceStateID, int destinationStateID)
        {
            this.AddTransition(transitionID, guard, this.states[sourceStateID], this.states[destinationStateID]);
        }

        /// <summary>
        /// Method that implements the default UmlAction method for a transition
        /// </summary>
        /// <param name="args">Array of associated parameters</param>
        private void TransitionAction(object[] args)
        {
            // Every transition gets this result text, which is handed on as ActionResult in the
            // completion event.
            this.innerStateMachine.PublicActionResult = "Transition processed.";
        }

        #endregion Methods for configuration

        #region Utility methods

        /// <summary>
        /// Method that gives access to the string ID corresponding to an int ID of some structure
        /// </summary>
        /// <remarks>Authorises the construction of friendly names</remarks>
        /// <param name="id">The ID of some structure</param>
        /// <returns>The string ID corresponding to the ID parameter</returns>
        public string GetID(int id)
        {
            string value;

            // Unknown IDs yield null rather than an exception.
            if (!this._ID.TryGetValue(id, out value))
            {
                value = null;
            }

            return value;
        }

        /// <summary>
        /// Method that inserts an ID in the Dictionary ID->StringID
        /// </summary>
        /// <param name="stringId">String ID</param>
        /// <returns>True if the ID has been inserted</returns>
        protected bool SetID(string stringId)
        {
            if (String.IsNullOrEmpty(stringId))
            {
                return false;
            }

            bool returnValue = false;

            // Keyed by hash code, like the states, so a later string with the same hash is not
            // stored and the first name is kept.
            int id = stringId.GetHashCode();

            if (!this._ID.ContainsKey(id))
            {
                this._ID.Add(id, stringId);
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Method that gives access to some state in the state dictionary.
        /// </summary>
        /// <param name="id">The ID of some state</param>
        /// <param name="state">Out The state corresponding to the ID</param>
        /// <returns>True If the state has been found</returns>
        public bool GetState(string id, out IJaldaVexState<T> state)
        {
            state = null;

            if (String.IsNullOrEmpty(id))
            {
                return false;
            }

            // Empty or null IDs return false with state left null.
            return this.states.TryGetValue(id.GetHashCode(), out state);
        }

        #endregion
    }
}
