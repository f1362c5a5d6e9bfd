namespace ALVATRO.Workbench.Shell.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using Infragistics.Windows.DockManager;

    /// <summary>
    /// Pane context menu presenter.
    /// </summary>
    public class PanePresenter : PaneHeaderPresenter
    {
        /// <summary>
        /// Static constructor.
        /// </summary>
        static PanePresenter()
        {
            // Overriding metadata lets every PanePresenter react to DataContext changes without a
            // per-instance subscription.
            FrameworkElement.DataContextProperty.OverrideMetadata(typeof(PanePresenter), new FrameworkPropertyMetadata(OnDataContextChanged));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PanePresenter"/> class.
        /// </summary>
        public PanePresenter()
        {
            // The collapsed empty menu stands in for the header's own context menu, so
            // right-clicking the header shows nothing.
            this.ContextMenu = new ContextMenu() { Visibility = Visibility.Collapsed };
        }

        /// <summary>
        /// Called when data content is changed.
        /// </summary>
        /// <param name="d">Sender dependency object.</param>
        /// <param name="e">Event data.</param>
        private static void OnDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a ContentPane data context supplies dock manager data; any other value leaves
            // the properties as they are.
            ContentPane pane = e.NewValue as ContentPane;
            if (pane != null)
            {
                // The presenter copies the pane's dock manager and forces the Floating location,
                // so header templates that read these attached values act as in a floating pane.
                DockManager.SetDockManager(d, DockManager.GetDockManager(pane));
                DockManager.SetPaneLocation(d, PaneLocation.Floating);
            }
        }
    }
}
