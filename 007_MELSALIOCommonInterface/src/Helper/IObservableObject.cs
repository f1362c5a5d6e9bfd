/*
 * An object with a settable index and a step that initializes its UI.
 */
namespace MELSALIO.Common.Interface.Helper
{
    public interface IObservableObject
    {
        int Index { get; set; }

        void InitializeUI();
    }
}
