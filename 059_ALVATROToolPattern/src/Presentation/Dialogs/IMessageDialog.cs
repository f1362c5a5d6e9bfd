/*
 * Defines a message box contract with plain-text and localized overloads, plus enums for its
 * buttons, icon, default button and result.
 */
namespace ALVATRO.ToolPattern.Presentation.Dialogs
{
    using ALVATRO.ToolPattern.Localization;

    public interface IMessageDialog
    {
        /// <summary>
        /// Only message is required; a call with just a message gets an OK button, the Information
        /// icon, a None default result, the first button as default, null width and height, and no
        /// resizing or overlay.
        /// </summary>
        MessageDialogResult ShowDialog(string message, string caption = null,
            string title = null, MessageDialogButton button = MessageDialogButton.OK,
            MessageDialogImage icon = MessageDialogImage.Information,
            MessageDialogResult defaultResult = MessageDialogResult.None,
            MessageDialogDefaultButton defaultButton = MessageDialogDefaultButton.Button1,
            double? width = default(double?), double? height = default(double?),
            bool resizable = false, bool overlay = false);

        /// <summary>
        /// Takes the same parameters as the string overload, but text values are ILocalizedData.
        /// </summary>
        MessageDialogResult ShowDialog(ILocalizedData message, ILocalizedData caption = null,
            ILocalizedData title = null, MessageDialogButton button = MessageDialogButton.OK,
            MessageDialogImage icon = MessageDialogImage.Information,
            MessageDialogResult defaultResult = MessageDialogResult.None,
            MessageDialogDefaultButton defaultButton = MessageDialogDefaultButton.Button1,
            double? width = default(double?), double? height = default(double?),
            bool resizable = false, bool overlay = false);
    }

    public enum MessageDialogButton
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel
    }

    public enum MessageDialogImage
    {
        Error,
        Information,
        Question,
        Warning,
        SafetyWarning,
        Confirmation,
        None
    }

    public enum MessageDialogDefaultButton
    {
        Button1,
        Button2,
        Button3
    }

    /// <summary>
    /// None is the default result when the caller passes no defaultResult.
    /// </summary>
    public enum MessageDialogResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }
}
