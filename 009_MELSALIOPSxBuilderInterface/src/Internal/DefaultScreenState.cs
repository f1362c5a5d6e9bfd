/*
 * Screen states from initialization through entering, leaving, loading and saving UI, plus error
 * and warning.
 */
namespace MELSALIO.PSxBuilder.Interface.Internal
{
	/// <summary>
	/// Screen State list
	/// </summary>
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
}
