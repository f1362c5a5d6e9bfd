/*
 * Exposes read-only Unity status: the current UNITY_STATE, the last analysis details, and whether
 * a project is open and Unity is displayed.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Unity
{
    public interface IUnityStatus
    {
        UNITY_STATE CurrentState                    { get; }
        IUnityProjectAnalyzeDetails ProjectAnalyzeState  { get; }
        bool IsProjectOpened                        { get; }
        bool IsUnityDisplayed                       { get; }
    }
}
