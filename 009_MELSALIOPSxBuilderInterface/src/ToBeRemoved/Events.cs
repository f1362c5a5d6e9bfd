/*
 * Defines event-argument classes, each deriving from the empty GenericEventArgs and carrying
 * payload fields set by its constructor. It also defines string names for custom events and a list
 * of such events with its own enumerator. CustomEventList wraps a List<CustomEvent>. A foreach
 * over it uses the typed GetEnumerator, which hands that same list to a CustomEventListEnum that
 * walks it by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Manager;

namespace MELSALIO.PSxBuilder.Interface.ToBeRemoved
{
    #region Base Classes

    public class GenericEventArgs : EventArgs
    {
    }
    #endregion

    #region SEPS ISC Build and Sizing Events

    public class BuilderFileEventArgs : GenericEventArgs
    {
        public String FileName;
        public BuilderFileEventArgs(String fileName)
            : base()
        {
            FileName = fileName;
        }

    }

    public class GUIEventArgs : GenericEventArgs
    {
        public String GUIName;
        public GUIEventArgs(String pGUIName)
            : base()
        {
            GUIName = pGUIName;
        }
    }

    public class BuildStateEventArgs : GenericEventArgs
    {

        /// <summary>
        /// Values count from 0 in declaration order, so NOT_BUILT is 0, ANALYZE_OK is 1 and
        /// BYPASS_BUILD_ERRORS is 3.
        /// </summary>
        public enum BUILD_STATE
        {
            NOT_BUILT = 0,
            ANALYZE_OK,
            ANALYSE_NOT_OK,
            BYPASS_BUILD_ERRORS
        }
        public BUILD_STATE BuildState;

        public BuildStateEventArgs(BUILD_STATE pBuildState)
            : base()
        {
            BuildState = pBuildState;
        }
    }

    public class ComponentAccessEventArgs : GenericEventArgs
    {
        public enum COMPONENT_ACCESS
        {
            ACCESS_CHANGED = 0,
            NO_NEED_TO_CHANGE_ACCESS,
            CANNOT_CHANGE_ACCESSIBILITY,
        }
        public COMPONENT_ACCESS ComponentAccess;

        public ComponentAccessEventArgs(COMPONENT_ACCESS pComponentAccess)
            : base()
        {
            ComponentAccess = pComponentAccess;
        }
    }
    #endregion

    #region SEPS ISC User Action Events

    public class ResultEventArgs : GenericEventArgs
    {
        public enum RESULT_TYPE
        {
            COMMAND_RECEIVED = 0,
            COMMAND_SENT,
            COMMAND_CANCELLED
        }

        public RESULT_TYPE Result;

        public ResultEventArgs(RESULT_TYPE result)
            : base()
        {
            Result = result;
        }
    }

    #endregion

    #region SizerIntSas Error Events

    public class SizerErrorEventArgs : GenericEventArgs
    {
        /// <summary>
        /// Values run in declaration order from 0 (INITIALIZATION_ERROR) to 12
        /// (UNKNOWN_ISSUE_WHILE_CLOSING_ERROR).
        /// </summary>
        public enum ERROR_TYPE
        {
            INITIALIZATION_ERROR = 0,
            INVALID_FILENAME_ERROR,
            FILE_NOT_FOUND_ERROR,
            FILE_NOT_LOADED_ERROR,
            FILE_NOT_SAVED_ERROR,
            UI_NOT_FOUND_ERROR,
            UI_CANNOT_BE_CHANGED_ERROR,
            INCOMPLETE_USER_INFORMATION_ERROR,
            INVALID_USER_INFORMATION_ERROR,
            GENERATION_ERROR,

            CANNOT_EXIT_SIZER_ERROR,
            CANNOT_CLOSE_PROJECT_ERROR,
            UNKNOWN_ISSUE_WHILE_CLOSING_ERROR
        }

        public ERROR_TYPE Error;
        /// <summary>
        /// Stays null unless the list-taking constructor receives a non-empty list.
        /// </summary>
        public List<IError> ErrorList = null;

        public SizerErrorEventArgs(ERROR_TYPE error)
            : base()
        {
            Error = error;
        }

        /// <summary>
        /// Copies the items into a list of its own, so adding to or removing from errorList
        /// afterwards does not alter ErrorList. A null or empty errorList leaves ErrorList null.
        /// When no code is passed, Error is INVALID_FILENAME_ERROR.
        /// </summary>
        public SizerErrorEventArgs(List<IError> errorList,
                                       ERROR_TYPE error = ERROR_TYPE.INVALID_FILENAME_ERROR)
            : base()
        {
            Error = error;

            if (errorList != null
                && errorList.Count > 0)
            {
                if (ErrorList == null)
                {
                    ErrorList = new List<IError>();
                }
                else
                {
                    ErrorList.Clear();
                }
                foreach (IError item in errorList)
                {
                    ErrorList.Add(item);
                }
            }
        }
    }

    #endregion

    #region StateEvent

    public class StateEventArgs : GenericEventArgs
    {
        /// <summary>
        /// States are plain strings, so senders and handlers must agree on their exact spelling.
        /// </summary>
        public String PreviousState;
        public String NewState;
        public Boolean TransitionCondition;

        public StateEventArgs(String previousState, String newState, Boolean transitionCondition)
            : base()
        {
            PreviousState = previousState;
            NewState = newState;
            TransitionCondition = transitionCondition;
        }
    }
    #endregion

    #region Custom Event Definition

    /// <summary>
    /// The constants give event names, but the constructor accepts any string, so Event need not
    /// match one of them.
    /// </summary>
    public class CustomEvent
    {
        #region CPU_START INTERFACE EVENTS

        public const String INIT_EVENT = "INIT_EVT";
        public const String INITIALIZED_EVENT = "INITIALIZED_EVT";
        public const String EXIT_EVENT = "EXIT_EVT";
        public const String DESTROYED_EVENT = "DESTROYED_EVT";

        #endregion

        #region BUILD INTERFACE EVENTS
        //State
        public const String CREATE_NEW_EVENT = "CREATE_NEW_EVT";
        public const String LOAD_EVENT = "NEW_EVT";
        public const String LOADED_EVENT = "LOADED_EVT";
        public const String SAVE_EVENT = "SAVE_EVT";
        public const String SAVED_EVENT = "SAVED_EVT";
        public const String NAVIGATE_EVENT = "NAVIGATE_EVT";
        public const String UI_CHANGED_EVENT = "UI_CHANGED_EVT";
        public const String GENERATE_EVENT = "GENERATE_EVT";
        public const String GENERATED_EVENT = "GENERATED_EVT";
        public const String CLOSE_EVENT = "CLOSE_EVT";
        public const String CLOSED_EVENT = "CLOSED_EVT";

        //Build Events
        public const String BUILD_STATE_CHANGED_EVENT = "BUILD_STATE_CHANGED_EVT";
        public const String COMPONENT_ACCESS_CHANGED_EVENT = "COMPONENT_ACCESS_CHANGED_EVT";

        public const String NEXT_STATE_EVENT = "NEXT_STATE_EVT";
        public const String STATE_CHANGED_EVENT = "STATE_CHANGED_EVT";

        public const String ERROR_EVENT = "ERROR_EVT";

        #endregion

        #region Variable definition

        public string Event;

        #endregion

        public CustomEvent(String EventName)
        {
            this.Event = EventName;
        }
    }

    #endregion

    #region Custom Event list functions

    public class CustomEventList : IEnumerable
    {

        protected List<CustomEvent> EventList = null;

        #region Constructors

        public CustomEventList()
        {
            EventList = new List<CustomEvent>();
        }

        /// <summary>
        /// A null list throws NullReferenceException in the foreach. Otherwise each string becomes
        /// one CustomEvent, duplicates included.
        /// </summary>
        public CustomEventList(List<String> list)
        {
            EventList = new List<CustomEvent>();
            foreach (String item in list)
            {
                this.Add(new CustomEvent(item));
            }
        }
        #endregion

        #region Add methods

        public void Add(CustomEvent customEvent)
        {
            EventList.Add(customEvent);
        }

        public void Add(String customEvent)
        {
            EventList.Add(new CustomEvent(customEvent));
        }

        #endregion

        #region Iteration related functions
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A foreach on a CustomEventList binds to this public method rather than the explicit
        /// IEnumerable one, so items arrive as CustomEvent without casts. Each call starts a fresh
        /// enumerator over the same underlying list, not a copy.
        /// </summary>
        public CustomEventListEnum GetEnumerator()
        {
            return new CustomEventListEnum(EventList);
        }
        #endregion
    }

    #endregion

    #region Internal CustomEventList iteration management class

    public class CustomEventListEnum : IEnumerator
    {
        public List<CustomEvent> _customEventList;

        /// <summary>
        /// Starts before the first element, so MoveNext must return true before Current is read.
        /// </summary>
        int position = -1;

        public CustomEventListEnum(List<CustomEvent> list)
        {
            _customEventList = list;
        }

        public bool MoveNext()
        {
            // Increments first, so the first call moves to index 0. With three events, four calls
            // return true, true, true, then false.
            position++;
            return (position < _customEventList.Count);
        }

        public void Reset()
        {
            // Puts the position back before the first element so the same enumerator can walk the
            // list again.
            position = -1;
        }

        object IEnumerator.Current
        {
            get
            {
                return (Current);
            }
        }

        public CustomEvent Current
        {
            get
            {
                try
                {
                    // Reads by index from the shared list, so events added during a walk are seen
                    // if the walk reaches their index.
                    return (_customEventList[position]);
                }
                catch (IndexOutOfRangeException)
                {
                    throw new InvalidOperationException();
                }
            }
        }
    }

    #endregion
}
