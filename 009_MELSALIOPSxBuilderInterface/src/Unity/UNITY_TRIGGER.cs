/*
 * Triggers are named as a request, its completion and an Error_ counterpart, for example
 * ImportProject, ProjectImported and Error_ImportingProject.
 */
namespace MELSALIO.PSxBuilder.Interface.Unity
{
    /// <summary>
    /// No value is fixed explicitly, so the members number from 0 in declaration order and
    /// GoToUnityIsNotInstalledState is the default. Adding a member anywhere but the end shifts
    /// every later number.
    /// </summary>
    public enum UNITY_TRIGGER
    {
        GoToUnityIsNotInstalledState,
        GoToWaitStart,
        UpdateDTMCatalog,//Internal Trigger
        InitializeUnity,
        UnityInitialized,
        NewProject,
        ProjectCreated,
        ImportProject,
        ProjectImported,
        ShowUnityFrame,
        HideUnityFrame,
        AnalyzeProject,
        ProjectAnalyzed,
        ExportProject,
        ProjectExported,
        CloseProject,
        ProjectClosed,
        Exit,
        UnityExited,
        UpdateConfiguration,//Internal Trigger
        ConfigurationUpdated,//Internal Trigger
        /// <summary>
        /// The configuration update has two failure triggers: this timeout one and
        /// Error_UpdatingConfiguration.
        /// </summary>
        Error_Timeout_UpdateConfiguration,
        Error_UpdatingDTMCatalog,
        Error_InitializingUnity,
        Error_CreatingProject,
        Error_ImportingProject,
        Error_EditingProject,
        Error_AnalyzingProject,
        Error_ExportingProject,
        Error_ClosingProject,
        Error_UpdatingConfiguration,
        Error_Exiting,
        ErrorChecked,
        ErrorNotChecked,
        ImportHWCatalog,
        HWCatalogImported,
        Error_ImportingHWCatalog,
        UserClosedUnityFrame
    }
}
