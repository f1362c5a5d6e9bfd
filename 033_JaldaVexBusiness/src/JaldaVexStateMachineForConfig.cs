using System.Collections.Generic;
using System.Globalization;
using JaldaVex.Business.Interfaces;
using ALVATRO.ToolPattern.Events;

namespace JaldaVex.Business
{
    /// <summary>
    /// Class that derives from JaldaVexStateMachine in order to expose functionality used for configuration.
    /// </summary>
    public class JaldaVexStateMachineForConfig<T> : JaldaVexStateMachine<T>, IJaldaVexStateMachineForConfig<T>
    {
        /// <summary>
        /// Gets the list of configured transitions.
        /// </summary>
        /// <value>The list of transitions.</value>
        public List<ConfigTransition> TransitionList
        {
            get { return this._TransitionList; }
        }

        /// <summary>
        /// Gets the initial state of the state machine.
        /// </summary>
        /// <value>String name.</value>
        public string InitialState
        { get; private set; }

        #region private fields

        /// <summary>
        /// List of configured transitions.
        /// </summary>
        private List<ConfigTransition> _TransitionList = new List<ConfigTransition>();

        #endregion

        /// <summary>
        /// Base constructor.
        /// </summary>
        public JaldaVexStateMachineForConfig()
            : base()
        {
        }

        /// <summary>
        /// Constructor that exposes the IEventBroker component.
        /// </summary>
        public JaldaVexStateMachineForConfig(IEventBroker eventBroker)
            : base(eventBroker)
        {
        }

        /// <summary>
        /// Constructor that duplicates information from another state machine.
        /// In particular it sets a new transition completed event subject.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Only for GetHashCode")]
        public JaldaVexStateMachineForConfig(IJaldaVexStateMachineForConfig<T> stateMachine)
            : this()
        {
            // needed for actually being able to set the event subject as it calls methods from the EventBroker
            JaldaVexStateMachineForConfig<T> stateMachineConfig = stateMachine as JaldaVexStateMachineForConfig<T>;

            // The broker has to be copied before TransitionCompletedEventSubject is set below,
            // because that setter requires it.
            this.EventBroker = stateMachineConfig.EventBroker;

            foreach (KeyValuePair<int, IJaldaVexState<T>> pair in stateMachine.States)
            {
                // Each state is re-added under its friendly name, so the source machine must have
                // recorded one through SetID; entry and exit handlers are not carried over.
                this.AddState(stateMachine.GetID(pair.Key), pair.Value.Data, null, null);
            }

            foreach (ConfigTransition transition in stateMachine.TransitionList)
            {
                // Transitions are replayed by their friendly names, which resolve to states added
                // in the loop above; a guarded transition keeps its guard.
                if (transition.Guard != null)
                {
                    this.AddTransition(transition.TransitionId, transition.Guard, transition.SourceId, transition.DestId);
                }
                else
                {
                    this.AddTransition(transition.TransitionId, transition.SourceId, transition.DestId);
                }
            }

            // The hash code is appended so the copy publishes under its own subject instead of
            // sharing the original's; for example subject "Done" and hash 42 give "Done42".
            this.TransitionCompletedEventSubject = stateMachine.TransitionCompletedEventSubject + this.GetHashCode().ToString(CultureInfo.InvariantCulture);

            // Runs last, because the initial state must already be among the copied states.
            this.Initialize(stateMachineConfig.InitialState);
        }

        #region Configuration

        /// <summary>
        /// Defines the initial state of the state machine.
        /// </summary>
        /// <remarks>Used when the state machine is actually parameterized through the XML configuration</remarks>
        /// <param name="stateID">the reference of the state to be initialized.</param>
        public void Initialize(string stateID)
        {
            if (string.IsNullOrEmpty(stateID))
            {
                return;
            }

            // InitialState is recorded only after base initialization succeeds, so a failed start
            // leaves the previous value.
            this.Initialize(stateID.GetHashCode());
            this.InitialState = stateID;
        }

        /// <summary>
        /// Extension of the default method for adding states, in order to handle string ID's.
        /// </summary>
        public IJaldaVexState<T> AddState(string stateID, T data, JaldaVexEntryHandler<T> entryHandler, JaldaVexExitHandler<T> exitHandler)
        {
            if (string.IsNullOrEmpty(stateID))
            {
                return null;
            }

            IJaldaVexState<T> state = this.AddState(stateID.GetHashCode(), data, entryHandler, exitHandler);
            // The name is recorded so GetID can translate the hash back, which the copying
            // constructor relies on.
            this.SetID(stateID);
            return state;
        }

        /// <summary>
        /// Extension of the default method for adding transitions, in order to handle string ID's, and remember the 
        /// settings for a transition.
        /// </summary>
        public void AddTransition(string transitionID, string sourceStateID, string destinationStateID)
        {
            if (string.IsNullOrEmpty(transitionID) || string.IsNullOrEmpty(sourceStateID) || string.IsNullOrEmpty(destinationStateID))
            {
                return;
            }

            // Unknown state names throw KeyNotFoundException from the States copy; the transition
            // is recorded only after it was created.
            this.AddTransition(transitionID.GetHashCode(), this.States[sourceStateID.GetHashCode()], this.States[destinationStateID.GetHashCode()]);
            this._TransitionList.Add(new ConfigTransition(transitionID, sourceStateID, destinationStateID));

            this.SetID(transitionID);
            this.SetID(sourceStateID);
            this.SetID(destinationStateID);
        }

        /// <summary>
        /// Extension of the default method for adding transitions with a guard, in order to handle string ID's, 
        /// and remember the settings for a transition.
        /// </summary>
        public void AddTransition(string transitionID, JaldaVexGuardHandler guard, string sourceStateID, string destinationStateID)
        {
            if (string.IsNullOrEmpty(transitionID) || string.IsNullOrEmpty(sourceStateID) || string.IsNullOrEmpty(destinationStateID))
            {
                return;
            }

            this.AddTransition(transitionID.GetHashCode(), guard, this.States[sourceStateID.GetHashCode()], this.States[destinationStateID.GetHashCode()]);
            this._TransitionList.Add(new ConfigTransition(transitionID, guard, sourceStateID, destinationStateID));

            this.SetID(transitionID);
            this.SetID(sourceStateID);
            this.SetID(destinationStateID);
        }

        /// <summary>
        /// Extension of the default method for adding transitions, in order to remember the settings for a transition.
        /// </summary>
        public void AddTransition(string transitionID, IJaldaVexState<T> sourceState, IJaldaVexState<T> destinationState)
        {
            if (string.IsNullOrEmpty(transitionID))
            {
                return;
            }

            this.AddTransition(transitionID.GetHashCode(), sourceState, destinationState);
            // With state objects the recorded names are looked up among the added states, so a copy
            // made from this list can resolve these transitions by name.
            this._TransitionList.Add(new ConfigTransition(transitionID, this.GetStateName(sourceState), this.GetStateName(destinationState)));
            this.SetID(transitionID);
        }

        /// <summary>
        /// Extension of the default method for adding transitions with a guard, in order to remember the settings for a transition.
        /// </summary>
        public void AddTransition(string transitionID, JaldaVexGuardHandler guard, IJaldaVexState<T> sourceState, IJaldaVexState<T> destinationState)
        {
            if (string.IsNullOrEmpty(transitionID))
            {
                return;
            }

            this.AddTransition(transitionID.GetHashCode(), guard, sourceState, destinationState);
            this._TransitionList.Add(
                new ConfigTransition(
                    transitionID, 
                    guard, 
                    this.GetStateName(sourceState), 
                    this.GetStateName(destinationState)));
            this.SetID(transitionID);
        }

        /// <summary>
        /// Returns the recorded name of a state, or its hash code as text when it is not among the states.
        /// </summary>
        private string GetStateName(IJaldaVexState<T> state)
        {
            foreach (KeyValuePair<int, IJaldaVexState<T>> pair in this.States)
            {
                if (pair.Value == state)
                {
                    return this.GetID(pair.Key);
                }
            }

            return state.GetHashCode().ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
