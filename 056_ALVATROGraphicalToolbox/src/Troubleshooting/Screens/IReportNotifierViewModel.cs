namespace ALVATRO.GraphicalToolbox.Troubleshooting.Screens
{
    using ALVATRO.ToolPattern.Presentation.Dialogs;

    /// <summary>
    /// The stored-reports dialog.
    /// </summary>
    public interface IReportNotifierViewModel : IDialogViewModel
    {
    }
}
