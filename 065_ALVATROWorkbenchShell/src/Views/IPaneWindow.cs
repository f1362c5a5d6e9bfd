namespace ALVATRO.Workbench.Shell.Views
{
    /// <summary>
    /// Describes an object which may display a pane.
    /// </summary>
    internal interface IPaneWindow
    {
        /// <summary>
        /// Gets or sets the pane which is currently displayed.
        /// </summary>
        ToolView CurrentPane { get; set; }

        /// <summary>
        /// Activates the window on which developer calls it.
        /// </summary>
        void Activate();
    }
}
