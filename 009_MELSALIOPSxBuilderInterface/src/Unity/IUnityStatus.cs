/*
 * A read-only status: the current UNITY_STATE, the analysis details, and whether a project is open
 * and the frame displayed.
 */
namespace MELSALIO.PSxBuilder.Interface.Unity
{
    public interface IUnityStatus
    {
         UNITY_STATE CurrentState { get; }

         IUnityProjectAnalyzeDetails ProjectAnalyzeState { get; }

         bool IsProjectOpened { get; }

         bool IsUnityDisplayed { get; }
    }
}
