/*
 * Application states that IStateMachine.GetState maps onto a concrete state enum; opening,
 * generating, checking and saving each have a matching error state, and NotInitiliazed is zero.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/

    public enum DefaultState  
    {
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

    /*************************************************/
}
