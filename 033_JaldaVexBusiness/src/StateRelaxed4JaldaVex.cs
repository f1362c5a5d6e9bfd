/*
 * Thin subclasses of the Sanford state machine toolkit's State and PassiveStateMachine that expose
 * members publicly. The state carries an arbitrary data object and accepts substates. The passive
 * machine makes its current state, action result and initialization reachable from outside.
 */
namespace JaldaVex.Business
{
    using Sanford.StateMachineToolkit;
    using ALVATRO.ToolPattern;

    internal class StateRelaxed4JaldaVex : State
    {
        public object Data { get; set; }

        public StateRelaxed4JaldaVex(int stateID, object data, EntryHandler entryHandler, ExitHandler exitHandler)
            : base(stateID, entryHandler, exitHandler)
        {
            this.Data = data;
        }

        /// <summary>
        /// Adds the state to the base Substates collection, making it a child of this state.
        /// </summary>
        public void AddSubState(StateRelaxed4JaldaVex state)
        {
            base.Substates.Add(state);
        }
    }

    internal class StateMachineRelaxed4JaldaVex : PassiveStateMachine
    {
        public StateRelaxed4JaldaVex PublicCurrentState
        {
            // The cast throws if the current state is not a StateRelaxed4JaldaVex.
            get { return (StateRelaxed4JaldaVex)this.currentState; }
        }

        public object PublicActionResult
        {
            get { return this.ActionResult; }
            set { this.ActionResult = value; }
        }

        public void PublicInitialize(State initialState)
        {
            this.Initialize(initialState);
        }
    }
}
