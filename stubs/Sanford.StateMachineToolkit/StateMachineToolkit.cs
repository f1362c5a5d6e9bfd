// Stand-in for Sanford.StateMachineToolkit (not served by the package registry), written for this project with
// only the members JaldaVex.Business calls. It runs a hierarchical (UML-style) passive state machine: entering a
// state descends through initial substates; an event is looked up on the current state, then on its ancestors;
// the first transition whose guard passes fires: exit up to the common ancestor, actions, entry down to the
// target (and its initial substates); TransitionCompleted is raised after each event that fired a transition or
// whose guard, action, exit or entry threw (the exception is in Error); an event nothing handles is dropped.
using System;
using System.Collections.Generic;

namespace Sanford.StateMachineToolkit
{
    public delegate void EntryHandler();

    public delegate void ExitHandler();

    public delegate bool GuardHandler(object[] args);

    public delegate void ActionHandler(object[] args);

    public delegate void TransitionCompletedEventHandler(object sender, TransitionCompletedEventArgs e);

    public class TransitionCompletedEventArgs : EventArgs
    {
        public TransitionCompletedEventArgs(int stateID, int eventID, object actionResult, Exception error)
        {
            this.StateID = stateID;
            this.EventID = eventID;
            this.ActionResult = actionResult;
            this.Error = error;
        }

        /// <summary>The state the machine is in after the event.</summary>
        public int StateID { get; private set; }

        public int EventID { get; private set; }

        public object ActionResult { get; private set; }

        /// <summary>The exception a guard, action, entry or exit handler threw, or null.</summary>
        public Exception Error { get; private set; }
    }

    public class State
    {
        private readonly EntryHandler entryHandler;
        private readonly ExitHandler exitHandler;
        private State initialState;

        public State(int stateID, EntryHandler entryHandler, ExitHandler exitHandler)
        {
            this.ID = stateID;
            this.entryHandler = entryHandler;
            this.exitHandler = exitHandler;
            this.Substates = new SubstateCollection(this);
            this.Transitions = new TransitionCollection();
        }

        public int ID { get; private set; }

        public SubstateCollection Substates { get; private set; }

        public TransitionCollection Transitions { get; private set; }

        public State Superstate { get; internal set; }

        /// <summary>
        /// The substate entered when this state is entered; the first substate added unless set otherwise.
        /// </summary>
        public State InitialState
        {
            get { return this.initialState; }
            set
            {
                if (value != null && value.Superstate != this)
                {
                    throw new ArgumentException("The initial state must be a substate of this state.");
                }

                this.initialState = value;
            }
        }

        internal int Depth
        {
            get
            {
                int depth = 0;
                for (State s = this.Superstate; s != null; s = s.Superstate)
                {
                    depth++;
                }

                return depth;
            }
        }

        internal void Entry()
        {
            if (this.entryHandler != null)
            {
                this.entryHandler();
            }
        }

        internal void Exit()
        {
            if (this.exitHandler != null)
            {
                this.exitHandler();
            }
        }

        /// <summary>Enters this state's initial substates down to a leaf; returns the leaf.</summary>
        internal State EnterInitialSubstates()
        {
            State current = this;
            while (current.InitialState != null)
            {
                current = current.InitialState;
                current.Entry();
            }

            return current;
        }
    }

    public class SubstateCollection : ICollection<State>
    {
        private readonly State owner;
        private readonly List<State> states = new List<State>();

        internal SubstateCollection(State owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return this.states.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(State item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (item.Superstate != null)
            {
                throw new ArgumentException("The state is already a substate of another state.");
            }

            for (State s = this.owner; s != null; s = s.Superstate)
            {
                if (s == item)
                {
                    throw new ArgumentException("A state cannot be its own substate.");
                }
            }

            item.Superstate = this.owner;
            this.states.Add(item);
            if (this.owner.InitialState == null)
            {
                this.owner.InitialState = item;
            }
        }

        public bool Remove(State item)
        {
            if (!this.states.Remove(item))
            {
                return false;
            }

            item.Superstate = null;
            if (this.owner.InitialState == item)
            {
                this.owner.InitialState = this.states.Count > 0 ? this.states[0] : null;
            }

            return true;
        }

        public void Clear()
        {
            foreach (State s in this.states)
            {
                s.Superstate = null;
            }

            this.states.Clear();
            this.owner.InitialState = null;
        }

        public bool Contains(State item)
        {
            return this.states.Contains(item);
        }

        public void CopyTo(State[] array, int arrayIndex)
        {
            this.states.CopyTo(array, arrayIndex);
        }

        public IEnumerator<State> GetEnumerator()
        {
            return this.states.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.states.GetEnumerator();
        }
    }

    /// <summary>The transitions of a state by event ID; one event may have several, tried in order.</summary>
    public class TransitionCollection
    {
        private readonly Dictionary<int, List<Transition>> transitions = new Dictionary<int, List<Transition>>();

        public void Add(int eventID, Transition transition)
        {
            if (transition == null)
            {
                throw new ArgumentNullException("transition");
            }

            List<Transition> list;
            if (!this.transitions.TryGetValue(eventID, out list))
            {
                list = new List<Transition>();
                this.transitions.Add(eventID, list);
            }

            list.Add(transition);
        }

        public bool Remove(int eventID, Transition transition)
        {
            List<Transition> list;
            return this.transitions.TryGetValue(eventID, out list) && list.Remove(transition);
        }

        internal IEnumerable<Transition> this[int eventID]
        {
            get
            {
                List<Transition> list;
                return this.transitions.TryGetValue(eventID, out list) ? list : (IEnumerable<Transition>)new Transition[0];
            }
        }
    }

    public class Transition
    {
        private readonly GuardHandler guard;
        private readonly List<ActionHandler> actions = new List<ActionHandler>();

        public Transition(State target)
            : this(null, target)
        {
        }

        public Transition(GuardHandler guard, State target)
        {
            this.guard = guard;
            this.Target = target;
        }

        /// <summary>The destination, or null for an internal transition (actions only, no exit or entry).</summary>
        public State Target { get; private set; }

        public ICollection<ActionHandler> Actions
        {
            get { return this.actions; }
        }

        internal bool GuardPasses(object[] args)
        {
            return this.guard == null || this.guard(args);
        }

        internal void RunActions(object[] args)
        {
            foreach (ActionHandler action in this.actions)
            {
                action(args);
            }
        }
    }

    /// <summary>
    /// A state machine that runs the events queued by Send when Execute is called, on the caller's thread.
    /// </summary>
    public abstract class StateMachine
    {
        private readonly Queue<KeyValuePair<int, object[]>> queue = new Queue<KeyValuePair<int, object[]>>();
        private bool executing;

        protected State currentState;

        public event TransitionCompletedEventHandler TransitionCompleted;

        protected object ActionResult { get; set; }

        public int CurrentStateID
        {
            get
            {
                if (this.currentState == null)
                {
                    throw new InvalidOperationException("The state machine has not been initialized.");
                }

                return this.currentState.ID;
            }
        }

        /// <summary>Enters the initial state, its ancestors first, then its initial substates.</summary>
        protected void Initialize(State initialState)
        {
            if (initialState == null)
            {
                throw new ArgumentNullException("initialState");
            }

            if (this.currentState != null)
            {
                throw new InvalidOperationException("The state machine has already been initialized.");
            }

            var path = new Stack<State>();
            for (State s = initialState; s != null; s = s.Superstate)
            {
                path.Push(s);
            }

            while (path.Count > 0)
            {
                path.Pop().Entry();
            }

            this.currentState = initialState.EnterInitialSubstates();
        }

        public void Send(int eventID)
        {
            this.Send(eventID, new object[0]);
        }

        public void Send(int eventID, params object[] args)
        {
            lock (this.queue)
            {
                this.queue.Enqueue(new KeyValuePair<int, object[]>(eventID, args ?? new object[0]));
            }
        }

        protected void Dispatch(int eventID, object[] args)
        {
            if (this.currentState == null)
            {
                throw new InvalidOperationException("The state machine has not been initialized.");
            }

            this.ActionResult = null;
            Exception error = null;
            bool handled = false;
            try
            {
                Transition transition = null;
                State source = null;
                for (State s = this.currentState; s != null && transition == null; s = s.Superstate)
                {
                    foreach (Transition t in s.Transitions[eventID])
                    {
                        if (t.GuardPasses(args))
                        {
                            transition = t;
                            source = s;
                            break;
                        }
                    }
                }

                if (transition != null)
                {
                    handled = true;
                    this.Fire(transition, source, args);
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }

            if (!handled && error == null)
            {
                // No state on the path to the root has a transition for this event (or no guard passed).
                return;
            }

            this.OnTransitionCompleted(new TransitionCompletedEventArgs(this.currentState.ID, eventID, this.ActionResult, error));
        }

        private void Fire(Transition transition, State source, object[] args)
        {
            State target = transition.Target;
            if (target == null)
            {
                transition.RunActions(args);
                return;
            }

            // The least common ancestor of source and target; a self-transition exits and re-enters the source.
            State common = null;
            if (target != source)
            {
                State a = source;
                State b = target;
                while (a.Depth > b.Depth) a = a.Superstate;
                while (b.Depth > a.Depth) b = b.Superstate;
                while (a != b)
                {
                    a = a.Superstate;
                    b = b.Superstate;
                }

                common = a;
                if (common == source || common == target)
                {
                    // Transitions between a state and its own ancestor or descendant leave and re-enter that
                    // outer state (external transition).
                    common = common.Superstate;
                }
            }
            else
            {
                common = source.Superstate;
            }

            for (State s = this.currentState; s != common; s = s.Superstate)
            {
                s.Exit();
            }

            transition.RunActions(args);

            var path = new Stack<State>();
            for (State s = target; s != common; s = s.Superstate)
            {
                path.Push(s);
            }

            while (path.Count > 0)
            {
                path.Pop().Entry();
            }

            this.currentState = target.EnterInitialSubstates();
        }

        protected virtual void OnTransitionCompleted(TransitionCompletedEventArgs e)
        {
            TransitionCompletedEventHandler handler = this.TransitionCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Dispatches the queued events in order until the queue is empty.</summary>
        protected void ExecuteQueued()
        {
            if (this.executing)
            {
                // An event sent from a handler runs after the current one, in the outer loop.
                return;
            }

            this.executing = true;
            try
            {
                while (true)
                {
                    KeyValuePair<int, object[]> next;
                    lock (this.queue)
                    {
                        if (this.queue.Count == 0)
                        {
                            break;
                        }

                        next = this.queue.Dequeue();
                    }

                    this.Dispatch(next.Key, next.Value);
                }
            }
            finally
            {
                this.executing = false;
            }
        }
    }

    /// <summary>Runs the queued events when Execute is called.</summary>
    public abstract class PassiveStateMachine : StateMachine
    {
        public void Execute()
        {
            this.ExecuteQueued();
        }
    }
}
