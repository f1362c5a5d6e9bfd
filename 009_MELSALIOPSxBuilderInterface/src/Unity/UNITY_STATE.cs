/*
 * Lifecycle states of the driver, reported through IUnityStatus.CurrentState.
 */
namespace MELSALIO.PSxBuilder.Interface.Unity
{
    /// <summary>
    /// The members take implicit values from 0 in order, so UNITY_NOT_INITIALIZED is the default;
    /// inserting or reordering a member changes the number of every member after it.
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
}
