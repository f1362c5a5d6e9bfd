/*
 * A dialog view model whose Close returns a bool and which exposes a Closed event.
 */
namespace ALVATRO.ToolPattern.Presentation.Dialogs
{
    using System;

    public interface IDialogViewModel
    {
        event EventHandler Closed;

        bool Close();
    }
}
