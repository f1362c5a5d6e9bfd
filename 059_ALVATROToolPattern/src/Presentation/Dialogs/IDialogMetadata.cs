/*
 * Describes how a dialog window is titled, sized, placed and behaves.
 */
namespace ALVATRO.ToolPattern.Presentation.Dialogs
{
    using System.Windows;
    using System.Windows.Media;

    public interface IDialogMetadata
    {
        string Title { get; }

        ImageSource Icon { get; }

        WindowStartupLocation StartupLocation { get; }

        /// <summary>
        /// Size is nullable; size and position are the only settable members.
        /// </summary>
        double? Width { get; set; }

        double? Height { get; set; }

        double Top { get; set; }

        double Left { get; set; }

        bool Resizable { get; }

        bool Draggable { get; }

        bool IsOwned { get; }
    }
}
