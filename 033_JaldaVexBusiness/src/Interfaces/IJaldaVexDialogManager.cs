using ALVATRO.ToolPattern.Presentation.Dialogs;

namespace JaldaVex.Business.Interfaces
{
    /// <summary>
    /// Shows dialog view models in windows and closes them.
    /// </summary>
    public interface IJaldaVexDialogManager
    {
        void Show(IDialogViewModel dialog, bool modal);

        bool Close(IDialogViewModel dialog);
    }
}
