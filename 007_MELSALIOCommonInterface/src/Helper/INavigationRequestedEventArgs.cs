/*
 * Names the target view model and does not derive from IEventArgs.
 */
namespace MELSALIO.Common.Interface.Helper
{
    public interface INavigationRequestedEventArgs
    {
        string TargetViewModelName { get; }
    }
}
