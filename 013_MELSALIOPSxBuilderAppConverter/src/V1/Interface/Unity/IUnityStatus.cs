/*
 * Reports the driver's live condition: a UNITY_STATE value, whether a project is open, whether the
 * frame is shown, and the project analysis result as a state plus a list of builder events.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Unity
{
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;

public interface IUnityStatus
{
    UNITY_STATE CurrentState { get;}

    IUnityProjectAnalyzeDetails ProjectAnalyzeState { get; }

    bool IsProjectOpened { get; }

    bool IsUnityDisplayed { get; }

}

public interface IUnityProjectAnalyzeDetails
{
    /// <summary>
    /// State and Events both have setters, so any holder of this object can replace the analysis
    /// result.
    /// </summary>
    PROJECT_ANALYZE_STATE State { get; set; }

    List<IBuilderEvent> Events { get; set; }
}

/// <summary>
/// Members take ordinals in declaration order, starting at 0, so inserting one shifts the numbers
/// of all later members.
/// </summary>
public enum UNITY_STATE
{
    
    UNITY_NOT_INITIALIZED,
    UNITY_NOT_INSTALLED,
    UNITY_WAITING_FOR_START,
    CHECK_DTM_CATALOG,
    UNITY_INITIALIZING,
    NO_PROJECT_OPENED,
    CREATING_PROJECT,
    IMPORTING_PROJECT,
    PROJECT_OPENED,
    EDITING_PROJECT,
    ANALYZING_PROJECT,
    EXPORTING_PROJECT,
    CLOSING_PROJECT,
    EXITING,
    UNITY_IN_ERROR,
    UPDATING_CONFIGURATION,
    UPDATING_CONFIGURATION_ERROR,
    IMPORTING_HARDWARE_CATALOG
}

    public enum PROJECT_ANALYZE_STATE
    {
        /// <summary>
        /// As the first member this is also the enum's default value.
        /// </summary>
        PROJECT_NOT_ANALYZED,
        PROJECT_ANALYZE_PASSED,
        PROJECT_ANALYZE_FAILED
    }
}
