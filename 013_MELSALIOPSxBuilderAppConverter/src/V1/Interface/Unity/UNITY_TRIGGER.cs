/*
 * Enumerates named triggers, many of them in sets of three for one step: a request, a past-tense
 * completion member and an Error_ member, as in ImportProject, ProjectImported and
 * Error_ImportingProject.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Unity
{
public enum UNITY_TRIGGER
{
    GoToUnityIsNotInstalledState,
    GoToWaitStart,
    UpdateDTMCatalog,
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
    UpdateConfiguration,
    ConfigurationUpdated,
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
    /// <summary>
    /// ErrorChecked and ErrorNotChecked are the only members that name no step.
    /// </summary>
    ErrorChecked,
    ErrorNotChecked,
    ImportHWCatalog,
    HWCatalogImported,
    Error_ImportingHWCatalog,
    UserClosedUnityFrame,
}
}
