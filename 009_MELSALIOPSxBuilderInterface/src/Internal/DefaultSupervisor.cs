namespace MELSALIO.PSxBuilder.Interface.Internal
{
    /// <summary>
    /// Supervisor State list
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
        SavingBeforeExiting,

        /// <summary>
        /// The states of the generic state machine (PSx Builder Utilities StateMachineBase) and of the
        /// machines built on it: no_init -init-> init -> wait_start -> start -> waitTrigger, one state
        /// per user action, and the exit sequence. NONE is no state yet.
        /// </summary>
        NONE,
        no_init,
        init,
        wait_start,
        start,
        waitTrigger,
        new_model,
        open_model,
        save_model,
        save_complete_model,
        generate_model,
        generate_complete_model,
        check_model,
        check_complete_model,
        close_model,
        change_user_interface,
        stop,
        try_to_exit,
        exit_accepted,
        no_exit,
        error
    }

    /// <summary>
    /// Supervisor Trigger list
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
        GoUninitialized,

        /// <summary>
        /// The triggers of the generic state machine (PSx Builder Utilities StateMachineBase).
        /// </summary>
        init,
        init_success_or_wait,
        init_fail,
        start,
        success,
        fail,
        new_triggered,
        open_triggered,
        save_triggered,
        save_complete_triggered,
        generate_triggered,
        generate_complete_triggered,
        check_triggered,
        check_complete_triggered,
        close,
        ui_triggered,
        stop,
        try_to_exit,
        exit_accepted,
        no_exit,
        exit_triggered
    }
}
