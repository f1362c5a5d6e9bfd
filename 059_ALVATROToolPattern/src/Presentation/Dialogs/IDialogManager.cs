/*
 * Shows and closes dialog view models; showing defaults to modal, non-overlay.
 */
namespace ALVATRO.ToolPattern.Presentation.Dialogs
{
    public interface IDialogManager
    {
        void Show(IDialogViewModel dialog, bool overlay = false, bool modal = true);

        bool Close(IDialogViewModel dialog);
    }
}
