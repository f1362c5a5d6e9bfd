/*
 * Groups string constants that name event families, covering reset and logging, navigation, file
 * operations, state queries, feedback and model updates. Because they are const, each value is
 * compiled into every assembly that uses it, so changing a string means rebuilding those callers.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event
{
    /// <summary>
    /// Helper class containing constants 
    /// </summary>
    public static class EventFamilies
    {
        public const string RESET = "Reset";
        public const string CLEAR_LOG = "ClearLog";
        public const string USER_LOG = "UserLog";
        public const string TOOLTIP = "Tooltip";
        public const string ACKNOWLEDGE = "Acknowledge";
        public const string HOME = "Home";
        public const string EXIT = "Exit";
        public const string GOTO = "GoTo";
        public const string APPLY = "Apply";
        public const string CANCEL = "Cancel";
        public const string NEW = "New";
        public const string LOAD = "Load";
        public const string SAVE = "Save";
        public const string CONVERT = "Convert";
        public const string CLONE = "Clone";
        public const string DUPLICATE = "Duplicate";
        /// <summary>
        /// DELETE ("Delete") and FILE_DELETE ("FileDelete") are separate families with different
        /// values.
        /// </summary>
        public const string DELETE = "Delete";
        public const string FILE_COPY = "FileCopy";
        public const string FILE_MOVE = "FileMove";
        public const string FILE_DELETE = "FileDelete";
        public const string UPDATE = "Update";
        /// <summary>
        /// CURRENT_SCREEN, CURRENT_MODEL and CURRENT_PROJECT differ only after the shared "Current"
        /// prefix.
        /// </summary>
        public const string CURRENT_SCREEN = "CurrentScreen";
        public const string CURRENT_MODEL = "CurrentModel";
        public const string CURRENT_PROJECT = "CurrentProject";
        public const string FILE_EXISTS = "FileExists";
        public const string IS_INITIALIZED = "IsInitialized";
        public const string LIST_FEATURES = "ListFeatures";
        public const string IS_UPDATED = "IsUpdated";
        public const string IS_READY = "IsReady";
        /// <summary>
        /// Unlike most constants here, the value does not simply follow the name: VALIDATE holds
        /// "ValidateModel".
        /// </summary>
        public const string VALIDATE = "ValidateModel";
        public const string QUERY_FEEDBACK = "QueryFeedback";
        public const string ACTION_FEEDBACK = "ActionFeedback";
        public const string FREE = "Free";
        public const string SETUP_UPDATED = "SetupUpdated";
        public const string NAVIGATION = "Navigation";
        /// <summary>
        /// MODEL_UPDATED ("ModelUpdated") is distinct from both UPDATE ("Update") and IS_UPDATED
        /// ("IsUpdated").
        /// </summary>
        public const string MODEL_UPDATED = "ModelUpdated";
    }

}
