using System.Collections.Generic;

namespace JaldaVex.Business.Interfaces
{
    /// <summary>
    /// A state machine built from configuration: states and transitions named by strings, and the list of
    /// configured transitions kept so that a copy can be made.
    /// </summary>
    public interface IJaldaVexStateMachineForConfig<T> : IJaldaVexStateMachine<T>
    {
        List<ConfigTransition> TransitionList { get; }

        string InitialState { get; }

        void Initialize(string stateID);

        IJaldaVexState<T> AddState(string stateID, T data, JaldaVexEntryHandler<T> entryHandler, JaldaVexExitHandler<T> exitHandler);

        void AddTransition(string transitionID, string sourceStateID, string destinationStateID);

        void AddTransition(string transitionID, JaldaVexGuardHandler guard, string sourceStateID, string destinationStateID);

        void AddTransition(string transitionID, IJaldaVexState<T> sourceState, IJaldaVexState<T> destinationState);

        void AddTransition(string transitionID, JaldaVexGuardHandler guard, IJaldaVexState<T> sourceState, IJaldaVexState<T> destinationState);
    }
}
