/*
 * Dialog view model for an error message box, with settable header, message and buttons, plus a
 * result that can only be read.
 */
using ALVATRO.GraphicalToolbox.Controls.ErrorMessageBox;
using ALVATRO.ToolPattern.Presentation.Dialogs;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Screens
{
    public interface IErrorMessageDialogViewModel : IDialogViewModel
    {
        ErrorMessageBoxResult Result { get; }

        string Header { get; set; }
        string Message { get; set; }
        ErrorMessageBoxButtons Buttons { get; set; }
    }
}
