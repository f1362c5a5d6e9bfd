namespace ALVATRO.Workbench.Shell.Views
{
    /// <summary>
    /// Defines an object hosted as a Pane.
    /// </summary>
    internal interface IPane
    {
        /// <summary>
        /// Gets or sets the pane container.
        /// </summary>
        PaneContainer Container { get; set; }
    }
}
