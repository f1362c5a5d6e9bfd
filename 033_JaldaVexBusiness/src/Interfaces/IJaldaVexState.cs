using System.Collections.Generic;

namespace JaldaVex.Business.Interfaces
{
    /// <summary>
    /// A state of a JaldaVex state machine, carrying data of type T, within a hierarchy of states.
    /// </summary>
    public interface IJaldaVexState<T>
    {
        T Data { get; set; }

        int ID { get; }

        IJaldaVexState<T> ParentState { get; }

        List<IJaldaVexState<T>> StateList { get; }

        IJaldaVexState<T> InitialState { get; set; }

        JaldaVexEntryHandler<T> JaldaVexEntryHandler { get; set; }

        JaldaVexExitHandler<T> JaldaVexExitHandler { get; set; }

        void AddSubState(IJaldaVexState<T> state);
    }
}
