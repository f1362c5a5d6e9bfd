/*
 * Navigation request arguments naming the target view model by a getter-only string.
 */
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/
    public interface INavigationRequestedEventArgs
    {

        string TargetViewModelName { get; }
    }
    /*************************************************/
}
