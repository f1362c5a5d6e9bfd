using System.Collections.Generic;
using JaldaVex.Business.Interfaces;
using Sanford.StateMachineToolkit;
using Microsoft.Practices.Unity;

namespace JaldaVex.Business
{
    /// <summary>
    /// Wraps a toolkit state so callers work with IJaldaVexState and typed data; the toolkit state
    /// holds this wrapper as its Data so lookups can map back.
    /// </summary>
    public class JaldaVexState<T> : IJaldaVexState<T>
    {
        T data;
        internal StateRelaxed4JaldaVex innerState { get; set; }
        JaldaVexEntryHandler<T> myJaldaVexEntryHandler;
        public JaldaVexEntryHandler<T> JaldaVexEntryHandler
        {
            get { return myJaldaVexEntryHandler; }
            set { myJaldaVexEntryHandler = value; }
        }
        JaldaVexExitHandler<T> myJaldaVexExitHandler;
        public JaldaVexExitHandler<T> JaldaVexExitHandler
        {
            get { return myJaldaVexExitHandler; }
            set { myJaldaVexExitHandler = value; }
        }
        public T Data 
        { 
            get { return data; }
            set { data = value; } 
        }
        public int ID
        {
            get { return innerState.ID; }
        }
        public IJaldaVexState<T> ParentState
        {
            get
            {
                // The superstate's Data is the wrapper passed in its constructor, so the cast back
                // to IJaldaVexState is expected to hold.
                StateRelaxed4JaldaVex parent = (StateRelaxed4JaldaVex)innerState.Superstate;
                if (parent != null) return (IJaldaVexState<T>)parent.Data;
                return null;
            }
        }
        /// <summary>
        /// Ancestors first, this state last; a state with parent A under root R gives [R, A, this].
        /// Rebuilt on every read.
        /// </summary>
        public List<IJaldaVexState<T>> StateList
        {
            get
            {
                if (ParentState != null)
                {
                    List<IJaldaVexState<T>> result = new List<IJaldaVexState<T>>(ParentState.StateList);
                    result.Add(this);
                    return result;
                }
                return new List<IJaldaVexState<T>>() { this };
            }
        }
        /// <summary>
        /// Returns null when no initial substate is set or it is not a StateRelaxed4JaldaVex.
        /// </summary>
        public IJaldaVexState<T> InitialState
        {
            get
            {
                StateRelaxed4JaldaVex state = innerState.InitialState as StateRelaxed4JaldaVex;
                if(state != null) return (JaldaVexState<T>)state.Data;
                return null;
            }
            set
            {
                // Only JaldaVexState values carry an inner state; any other implementation makes
                // the cast yield null.
                innerState.InitialState = (value as JaldaVexState<T>).innerState;
            }
        }
        public JaldaVexState(int ID, T data, JaldaVexEntryHandler<T> entryHandler, JaldaVexExitHandler<T> exitHandler)
        {
            this.myJaldaVexEntryHandler = entryHandler;
            this.myJaldaVexExitHandler = exitHandler;
            this.innerState = new StateRelaxed4JaldaVex(
                ID, 
                this, 
                new EntryHandler(MyEntryHandler), 
                new ExitHandler(MyExitHandler));
            this.data = data;
        }
        /// <summary>
        /// Adapts the toolkit's parameterless callback; a null handler means entry does nothing.
        /// </summary>
        void MyEntryHandler()
        {
            if (myJaldaVexEntryHandler != null)
                myJaldaVexEntryHandler(this);
        }
        void MyExitHandler()
        {
            if (myJaldaVexExitHandler != null)
                myJaldaVexExitHandler(this);
        }
        /// <summary>
        /// The substate must be a JaldaVexState so its inner state can be linked into the toolkit
        /// hierarchy.
        /// </summary>
        public void AddSubState(IJaldaVexState<T> state)
        {
            this.innerState.AddSubState((state as JaldaVexState<T>).innerState);
        }
    }
}
