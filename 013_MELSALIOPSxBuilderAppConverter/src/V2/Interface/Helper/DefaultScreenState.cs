/*
 * Screen lifecycle states, from NotInitiliazed at zero through entering, exiting, loading and
 * saving to error or warning in page.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/
    public enum DefaultScreenState
    {
        NotInitiliazed,
        Initializing,
        Initialized,
        WaitingTrigger,
        EnteringScreen,
        ExitingScreen,
        LoadingUI,
        SavingUI,
        ErrorInPage,
        WarningInPage
    }
    /*************************************************/
}
