namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Unity
{
    /// <summary>
    /// PROJECT_NOT_ANALYZED is the first member and is therefore the default value of a new field.
    /// </summary>
    public enum PROJECT_ANALYZE_STATE
    {
        PROJECT_NOT_ANALYZED,       // default state - not Analyzed
        PROJECT_ANALYZE_PASSED,     // last analyze was passed
        PROJECT_ANALYZE_FAILED      // last analyze was failed
    }

    /// <summary>
    /// The order of members follows increasing installed version, and UNITY_UPPER_INSTALLED covers
    /// any version newer than V10.0.
    /// </summary>
    public enum UNITY_INSTALLATION_STATE
    {
        UNITY_NOT_INSTALLED,        // Unity is not installed
        UNITY_V8_INSTALLED,         // Unity V8 is installed
        UNITY_V8_1_INSTALLED,       // Unity V8.1 is installed
        UNITY_V10_0_INSTALLED,      // Unity V10.0 is installed
        UNITY_UPPER_INSTALLED       // Next version of unity is installed
    }

    /// <summary>
    /// NO_UNITY is the default value, which also covers an installation that is present but broken.
    /// </summary>
    public enum UNITY_PACKAGE_INSTALLED
    {
        NO_UNITY,       // no unity package : not installed or ill-installed
        UNITY_S,        // Unity S package
        UNITY_L,        // Unity L package
        UNITY_XL,       // Unity XL package
        UNITY_XLS,      // Unity XLS package (For V 9.17 compatibility)
    }

    /// <summary>
    /// The grouping comments describe the intended flow: not initialized, waiting for start,
    /// initializing, no project, then the project states. UNITY_NOT_INITIALIZED is the default
    /// value.
    /// </summary>
    public enum UNITY_STATE
    {
        UNITY_NOT_INITIALIZED,          // used when no object have been created or Initialize has not been called.

        // The first state after initialize is waiting for start
        UNITY_NOT_INSTALLED,            // state used when an error of installation occurred, or no version of the prgram found corresponding to the requirement
        /// <summary>
        /// Reached after Initialize, before Unity is actually started.
        /// </summary>
        UNITY_WAITING_FOR_START,        // Unity has been initialized but not started

        CHECK_DTM_CATALOG,              // state used to check DTM Catalog (only in debug mode)

        // State that may be reached after a go to start (compatible export project)
        UNITY_INITIALIZING,             // unity is currently initializing
        NO_PROJECT_OPENED,              // Unity is started but no project opened

        // All the other state are subclass our of the main state PROJECT_OPENED
        CREATING_PROJECT,               // Unity is currently creating a project
        IMPORTING_PROJECT,              // Unity is currently importing a project
        /// <summary>
        /// CREATING_PROJECT through EXPORTING_PROJECT are treated as sub-states of PROJECT_OPENED.
        /// </summary>
        PROJECT_OPENED,                 // a project is opened
        EDITING_PROJECT,                // Unity is currently updating and displaying configuration

        ANALYZING_PROJECT,              // Unity is analyzing the current project
        EXPORTING_PROJECT,              // Unity is currently exporting the project

        CLOSING_PROJECT,                // Unity is currently closing the project
        EXITING,                        // Unity is currently stopping

        /// <summary>
        /// Leaving this state depends on ErrorChecked or ErrorNotChecked being fired.
        /// </summary>
        UNITY_IN_ERROR,                 // Unity have had an error, a supervision is required

        UPDATING_CONFIGURATION,         // Unity is currently updating configuration
        /// <summary>
        /// This is a separate error state, so a failed configuration update can be told apart from
        /// the general UNITY_IN_ERROR.
        /// </summary>
        UPDATING_CONFIGURATION_ERROR,   // Unity have had an error while updating configuration

        // V10 functions
        IMPORTING_HARDWARE_CATALOG
    }

    /// <summary>
    /// Triggers are listed in pairs: the request first, then the completion event, then error
    /// triggers for the failure paths.
    /// </summary>
    public enum UNITY_TRIGGER
    {
        // Start and initialize
        GoToUnityIsNotInstalledState,   // go to unity is not installed state
        GoToWaitStart,                  // go to wait start state
        UpdateDTMCatalog,               // start DTM catalog update
        InitializeUnity,                // start and initialize Unity
        UnityInitialized,               // Unity was started and initialized

        // Project open and close
        NewProject,                     // create a new project
        ProjectCreated,                 // project was created
        ImportProject,                  // import project
        ProjectImported,                // project was imported

        ShowUnityFrame,                 // show Unity Pro frame
        HideUnityFrame,                 // hide Unity Pro frame

        AnalyzeProject,                 // analyze project
        ProjectAnalyzed,                // project was analyzed

        ExportProject,                  // export project
        ProjectExported,                // project was exported

        CloseProject,                   // close project
        ProjectClosed,                  // project was closed

        Exit,                           // exit and close program
        UnityExited,                    // Unity program have exited

        // Update configuration
        UpdateConfiguration,            // upgrade configuration
        ConfigurationUpdated,           // configuration update succeeded

        // Error management
        Error_Timeout_UpdateConfiguration, // error updating configuration
        Error_UpdatingDTMCatalog,       // error while updating dtm catalog
        Error_InitializingUnity,        // error initializing Unity
        Error_CreatingProject,          // error creating a project
        Error_ImportingProject,         // error importing a project
        Error_EditingProject,           // error editing a project
        Error_AnalyzingProject,         // error analyzing a project
        Error_ExportingProject,         // error exporting a project
        Error_ClosingProject,           // error closing project
        Error_UpdatingConfiguration,    // error updating configuration
        Error_Exiting,                  // error while exiting
        /// <summary>
        /// Handles the error and goes back to the previous state.
        /// </summary>
        ErrorChecked,                   // error handled pass to previous state
        /// <summary>
        /// Skips the error handling; intended for debugging only.
        /// </summary>
        ErrorNotChecked,                // ignore error (not recommended except for debug purpose)
        ImportHWCatalog,                // import V10 hardware catalog
        /// <summary>
        /// Completion and error triggers for the V10 hardware catalog import.
        /// </summary>
        HWCatalogImported,
        Error_ImportingHWCatalog,
        /// <summary>
        /// Raised when the user closes the frame themselves, not through HideUnityFrame.
        /// </summary>
        UserClosedUnityFrame
    }
}
