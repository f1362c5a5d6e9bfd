namespace ALVATRO.Workbench.Shell.Views
{
    using Infragistics.Windows.DockManager;

    /// <summary>
    /// Container pane.
    /// </summary>
    internal class ContainerPane : SplitPane
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContainerPane"/> class.
        /// </summary>
        public ContainerPane()
            : base()
        {
        }
    }
}
