/*
 * Declares a state machine whose states are kept by int ID in States and carry data of type T.
 * States are added with entry and exit handlers. Transitions bind an event ID to a source and a
 * destination state, optionally behind a guard. Initialize picks the start state, and Transition
 * sends events by int or string ID. The outcome of each processed event is reported through
 * TransitionCompleted.
 */
using System.Collections.Generic;
using ALVATRO.ToolPattern.Events;

namespace JaldaVex.Business.Interfaces
{
    /// <summary>
    /// A state machine whose states carry data of type T; events are sent by int or string ID.
    /// </summary>
    public interface IJaldaVexStateMachine<T>
    {
        event JaldaVexTransitionCompletedEventHandler TransitionCompleted;

        IEventBroker EventBroker { get; set; }

        IJaldaVexState<T> CurrentState { get; }

        Dictionary<int, IJaldaVexState<T>> States { get; }

        string TransitionCompletedEventSubject { get; set; }

        void Initialize(IJaldaVexState<T> startState);

        void Initialize(int stateID);

        void Transition(int eventID);

        void Transition(string eventID);

        /// <summary>
        /// The args are what the guard of a matching transition is given to decide whether it may
        /// fire.
        /// </summary>
        void Transition(int eventID, object[] args);

        void Transition(string eventID, object[] args);

        IJaldaVexState<T> AddState(int stateID, T data, JaldaVexEntryHandler<T> entryHandler, JaldaVexExitHandler<T> exitHandler);

        void AddTransition(int transitionID, IJaldaVexState<T> sourceState, IJaldaVexState<T> destinationState);

        void AddTransition(int transitionID, int sourceStateID, int destinationStateID);

        void AddTransition(int transitionID, JaldaVexGuardHandler guard, IJaldaVexState<T> sourceState, IJaldaVexState<T> destinationState);

        void AddTransition(int transitionID, JaldaVexGuardHandler guard, int sourceStateID, int destinationStateID);

        string GetID(int id);

        bool GetState(string id, out IJaldaVexState<T> state);
    }
}
