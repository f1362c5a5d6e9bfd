/*
 * Holds a current state as a plain string that is set at construction and replaced through
 * ChangeState. The named constants give the usual state values, but nothing here checks that a
 * state is one of them. Equality through == compares the state text, while Equals and GetHashCode
 * stay reference-based.
 */
using System;

namespace MELSALIO.PSxControllerSizer.Interface.ToBeRemoved
{
    public class GenericState
    {
        public const string NOT_INITIALIZED_STATE = "NOT_INITIALIZED_STATE";
        public const string INITIALIZING_STATE = "INITIALIZING_STATE";
        public const string IDLE_STATE = "IDLE_STATE";
        public const string CREATING_NEW_STATE = "CREATING_NEW_STATE";
        public const string LOADING_STATE = "LOADING_STATE";
        public const string SAVING_STATE = "SAVING_STATE";
        public const string CLOSING_STATE = "CLOSING_STATE";
        public const string NAVIGATING_TO_UI_STATE = "NAVIGATING_TO_UI_STATE";
        public const string GENERATING_STATE = "GENERATING_STATE";
        public const string CHANGING_COMPONENT_ACCESS_STATE = "CHANGING_COMPONENT_ACCESS_STATE";
        public const string EXITING_STATE = "EXITING_STATE";
        ///////////////////////////////////////////////////////
        public static string[] STATES = new string[]{  NOT_INITIALIZED_STATE, INITIALIZING_STATE, IDLE_STATE, CREATING_NEW_STATE, LOADING_STATE, SAVING_STATE, NAVIGATING_TO_UI_STATE,GENERATING_STATE,CHANGING_COMPONENT_ACCESS_STATE,EXITING_STATE};
        ///////////////////////////////////////////////////////
        private string State;
        ///////////////////////////////////////////////////////
        public GenericState(string InitialState){
            // Stored as given, with no check; null is accepted, and ToString then returns null.
            State = InitialState;
        }
        ///////////////////////////////////////////////////////
        public override string ToString(){ return State; }
        ///////////////////////////////////////////////////////
        public void ChangeState(string state){ State = state; }
        ///////////////////////////////////////////////////////
       public static bool operator ==(GenericState st1, GenericState st2)
       {
           // The same object, or two nulls, are equal; otherwise both must be non-null with
           // matching text, so new GenericState("IDLE_STATE") == new GenericState("IDLE_STATE") is
           // true.
           return ReferenceEquals(st1, st2) || (!ReferenceEquals(st1, null) && !ReferenceEquals(st2, null) && st1.ToString() == st2.ToString());
       }
       ///////////////////////////////////////////////////////
       public override bool Equals(object o){
           // Falls back to reference equality, so the two objects above are == yet not Equals.
           return base.Equals(o);
       }
       ///////////////////////////////////////////////////////
       public override int GetHashCode(){ return base.GetHashCode(); }
       ///////////////////////////////////////////////////////
       public static bool operator !=(GenericState st1, GenericState st2)
       {
           // Defined as the negation of ==, so it follows the same text comparison.
           return !(st1 == st2);
       }
    }
}
