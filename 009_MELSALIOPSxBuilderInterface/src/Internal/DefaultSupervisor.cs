namespace MELSALIO.PSxBuilder.Interface.Internal
{
    /// <summary>
    /// RFC internal_notetool_009 Supervisor State list
    /// </summary>
    public enum DefaultState
    {
        /// <summary>
        /// Supervisor states; each ErrorWhile state follows the matching Error trigger.
        /// </summary>
        NotInitiliazed,
        Initializing,
        Initialized,
        Starting,
        CreatingNewProject,
        OpeningProject,
        ErrorWhileOpeningProject,
        WaitingTrigger,
        UIOpen,
        GeneratingProject,
        ErrorWhileGeneratingProject,
        CheckingProject,
        ErrorWhileCheckingProject,
        SavingProject,
        ErrorWhileSavingProject,
        ClosingProject,
        Stopping,
        Exiting,
        ExitingButNotSaved,
        SavingBeforeExiting
    }

    /// <summary>
    /// RFC internal_notetool_009 Supervisor Trigger list
    /// </summary>
    public enum DefaultTrigger
    {
        /// <summary>
        /// Triggers that move the supervisor between the DefaultState values.
        /// </summary>
        Init,
        InitError,
        GoInitialized,
        Start,
        GoWaitState,
        OpenUI,
        New,
        Open,
        OpenError,
        Save,
        SaveError,
        Generate,
        GenerateError,
        Check,
        CheckError,
        Close,
        Stop,
        Exit,
        /// <summary>
        /// Leads to ExitingButNotSaved so the user can choose to save before exiting.
        /// </summary>
        PromptUserForSavingProjectBeforeExiting,
        SaveBeforeExiting,
        GoUninitialized
    }
}
