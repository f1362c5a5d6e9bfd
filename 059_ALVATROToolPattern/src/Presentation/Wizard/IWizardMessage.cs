/*
 * Message dialog contract for wizards, without the caption, title, size, resize or overlay options
 * of the general message dialog.
 */
namespace ALVATRO.ToolPattern.Presentation.Wizard
{
    using ALVATRO.ToolPattern.Localization;
    using ALVATRO.ToolPattern.Presentation.Dialogs;

    public interface IWizardMessage
    {
        /// <summary>
        /// Defaults give an OK button, the Information icon, a None result and the first button as
        /// default.
        /// </summary>
        MessageDialogResult ShowDialog(string message,
            MessageDialogButton button = MessageDialogButton.OK,
            MessageDialogImage icon = MessageDialogImage.Information,
            MessageDialogResult defaultResult = MessageDialogResult.None,
            MessageDialogDefaultButton defaultButton = MessageDialogDefaultButton.Button1);


        /// <summary>
        /// Same as the string overload, but with localized message text.
        /// </summary>
        MessageDialogResult ShowDialog(ILocalizedData message, MessageDialogButton button = MessageDialogButton.OK,
            MessageDialogImage icon = MessageDialogImage.Information,
            MessageDialogResult defaultResult = MessageDialogResult.None,
            MessageDialogDefaultButton defaultButton = MessageDialogDefaultButton.Button1);
    }
}
