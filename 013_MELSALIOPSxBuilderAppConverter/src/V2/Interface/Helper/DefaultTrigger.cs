/*
 * Triggers that IStateMachine.GetTrigger maps onto a concrete trigger enum for SendTrigger; init,
 * open, save, generate and check each have a matching error trigger.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/

    public enum DefaultTrigger
    {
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
        PromptUserForSavingProjectBeforeExiting,
        SaveBeforeExiting,
        GoUninitialized
    }

    /*************************************************/
}
