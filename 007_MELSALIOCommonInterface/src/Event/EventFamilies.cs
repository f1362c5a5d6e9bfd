/*
 * String names of event families, passed as the family when events are raised or matched.
 * IEventManager.Raise uses USER_LOG when no family is given.
 */
namespace MELSALIO.Common.Interface.Event
{
    /// <summary>
    /// Each value is const, so it is copied into every assembly that uses it. Changing a string
    /// means rebuilding those assemblies, or they keep comparing against the old text.
    /// </summary>
    public static class EventFamilies
    {
        public const string RESET = @"Reset";              //e.g. Reset(Field), Reset(App) //Area of impact
        public const string CLEAR_LOG = @"ClearLog";

        public const string USER_LOG = @"UserLog";          //Event visible in system log

        public const string TOOLTIP = @"Tooltip";

        public const string ACKNOWLEDGE = @"Acknowledge";

        /// <summary>
        /// Same text as DefaultScreenName.HOME, and EXIT below matches DefaultScreenName.EXIT, so a
        /// family and a screen name can compare equal as strings.
        /// </summary>
        public const string HOME = @"Home";        //e.g. Home(Screen), Home(Action)

        public const string EXIT = @"Exit";

        public const string GOTO = @"GoTo";

        public const string APPLY = @"Apply";

        public const string CANCEL = @"Cancel";

        public const string NEW = @"New";

        public const string LOAD = @"Load";

        public const string SAVE = @"Save";

        public const string CONVERT = @"Convert";

        public const string CLONE = @"Clone";

        public const string DUPLICATE = @"Duplicate";

        public const string DELETE = @"Delete";

        public const string FILE_COPY = @"FileCopy";

        public const string FILE_MOVE = @"FileMove";

        public const string FILE_DELETE = @"FileDelete";

        public const string UPDATE = @"Update";           //with argument for prompting or not

        public const string CURRENT_SCREEN = @"CurrentScreen";

        public const string CURRENT_MODEL = @"CurrentModel";

        public const string CURRENT_PROJECT = @"CurrentProject";

        public const string FILE_EXISTS = @"FileExists";

        public const string IS_INITIALIZED = @"IsInitialized";

        public const string LIST_FEATURES = @"ListFeatures";

        public const string IS_UPDATED = @"IsUpdated";

        public const string IS_READY = @"IsReady";

        /// <summary>
        /// The constant is named VALIDATE but its value is ValidateModel, so compare against the
        /// constant rather than a typed literal.
        /// </summary>
        public const string VALIDATE = @"ValidateModel";      //e.g. ValidateModel(data), ValidateModel(flat_model)

        public const string QUERY_FEEDBACK = @"QueryFeedback";

        /// <summary>
        /// QUERY_FEEDBACK and ACTION_FEEDBACK are distinct strings, so an answer to a query and
        /// feedback on an action fall into different families.
        /// </summary>
        public const string ACTION_FEEDBACK = @"ActionFeedback";

        public const string FREE = @"Free";                   //for event not falling into any category

        public const string SETUP_UPDATED = @"SetupUpdated";

        public const string NAVIGATION = @"Navigation";

        public const string MODEL_UPDATED = @"ModelUpdated";
    }
}
