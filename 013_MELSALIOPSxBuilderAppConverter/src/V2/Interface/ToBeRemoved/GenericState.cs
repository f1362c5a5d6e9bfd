using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.ToBeRemoved
{
    /// <summary>Contains generic application states and an implemetation to a general state.</summary>
    /// <remarks>
    /// has its knowledge in the engine and the core.
    /// There state that deserves knowledge in the UI (UI Events).
    /// 
    /// Please look at <see cref="ApplicationVisualInterface"/> to know which state deserves to be in this class or in the UI's state.
    /// </remarks>
    public class GenericState
    {
        #region State keywords

        public const string NOT_INITIALIZED_STATE = "NOT_INITIALIZED_STATE";
        public const string INITIALIZING_STATE = "INITIALIZING_STATE";

        ///<summary>Waiting a user-command from a UI trigger.</summary>
        public const string IDLE_STATE = "IDLE_STATE";
        public const string CREATING_NEW_STATE = "CREATING_NEW_STATE";
        public const string LOADING_STATE = "LOADING_STATE";
        public const string SAVING_STATE = "SAVING_STATE";
        public const string CLOSING_STATE = "CLOSING_STATE";
        public const string NAVIGATING_TO_UI_STATE = "NAVIGATING_TO_UI_STATE";
        public const string GENERATING_STATE = "GENERATING_STATE";
        public const string CHANGING_COMPONENT_ACCESS_STATE = "CHANGING_COMPONENT_ACCESS_STATE";

        /// <summary>The application is down.</summary>
        public const string EXITING_STATE = "EXITING_STATE";
        #endregion

        public GenericState(string InitialState)
        {
            State = InitialState;
        }
        
        #region Methods

        /// <summary>ToString.</summary>
        public override string ToString()
        {
            return State;
        }

        /// <summary>Change state.</summary>
        public void ChangeState(string state)
        {
            State = state;
        }

        /// <summary>Check if a state equal this one.</summary>
        public static bool operator ==(GenericState st1, GenericState st2)
        {
            if (ReferenceEquals(st1, null) || ReferenceEquals(st2, null))
                return ReferenceEquals(st1, st2);
            return st1.ToString() == st2.ToString();
        }

        /// <summary>
        /// Keeps reference equality, unlike the == operator.
        /// </summary>
        public override bool Equals(object o)
        {
            return base.Equals(o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Check if a state not equals this one.</summary>
        public static bool operator !=(GenericState st1, GenericState st2)
        {
            return !(st1 == st2);
        }
        #endregion

        #region State variable

        private string State;

        #endregion

        #region State array

        /// <summary>
        /// Lists the known states. CLOSING_STATE is not in this list.
        /// </summary>
        public static string[] STATES = new string[]
        {
                    NOT_INITIALIZED_STATE,
                    INITIALIZING_STATE,
                    IDLE_STATE,
                    CREATING_NEW_STATE, 
                    LOADING_STATE,
                    SAVING_STATE, 
                    NAVIGATING_TO_UI_STATE,
                    GENERATING_STATE,
                    CHANGING_COMPONENT_ACCESS_STATE,
                    EXITING_STATE         
        };

        #endregion
    }
}
