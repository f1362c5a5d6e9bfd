using System;
using JaldaVex.Business.Interfaces;

namespace JaldaVex.Business
{
    /// <summary>Called when a state is entered.</summary>
    public delegate void JaldaVexEntryHandler<T>(IJaldaVexState<T> state);

    /// <summary>Called when a state is left.</summary>
    public delegate void JaldaVexExitHandler<T>(IJaldaVexState<T> state);

    /// <summary>Tells whether a transition may fire, given the arguments sent with the event.</summary>
    public delegate bool JaldaVexGuardHandler(object[] args);

    public delegate void JaldaVexTransitionCompletedEventHandler(object sender, JaldaVexTransitionCompletedEventArgs e);

    /// <summary>
    /// Reports an event processed by a state machine: the state reached, the event, the result of the
    /// transition's actions and the exception a handler threw, if any.
    /// </summary>
    public class JaldaVexTransitionCompletedEventArgs : EventArgs
    {
        public JaldaVexTransitionCompletedEventArgs(int stateID, int eventID, object actionResult, Exception error)
        {
            this.StateID = stateID;
            this.EventID = eventID;
            this.ActionResult = actionResult;
            this.Error = error;
        }

        public int StateID { get; private set; }

        public int EventID { get; private set; }

        public object ActionResult { get; private set; }

        public Exception Error { get; private set; }
    }

    /// <summary>
    /// A configured transition: the event (transition) name, its guard if any and the names of its source and
    /// destination states.
    /// </summary>
    public class ConfigTransition
    {
        public ConfigTransition(string transitionId, string sourceId, string destId)
        {
            this.TransitionId = transitionId;
            this.SourceId = sourceId;
            this.DestId = destId;
        }

        public ConfigTransition(string transitionId, JaldaVexGuardHandler guard, string sourceId, string destId)
            : this(transitionId, sourceId, destId)
        {
            this.Guard = guard;
        }

        public string TransitionId { get; private set; }

        public string SourceId { get; private set; }

        public string DestId { get; private set; }

        public JaldaVexGuardHandler Guard { get; private set; }
    }
}
