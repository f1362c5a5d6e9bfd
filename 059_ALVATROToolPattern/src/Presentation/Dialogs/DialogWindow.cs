namespace ALVATRO.ToolPattern.Presentation.Dialogs
{
    using System.Windows;

    /// <summary>
    /// The window a dialog manager shows a dialog view model in when its view is not a window.
    /// </summary>
    public class DialogWindow : Window
    {
    }
}
