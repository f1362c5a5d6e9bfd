/*
 * An observable view model that adds a getter-only header label for display.
 */
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/
    public interface IGenericViewModel : IObservableObject
    {
        string HeaderDisplayLabel { get; }
    }
    /*************************************************/
}
