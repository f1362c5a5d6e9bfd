namespace ALVATRO.Workbench.Shell.Views
{
    using System.Windows;
    using Infragistics.Windows.DockManager;

    /// <summary>
    /// Provides access to dock manager object related to element.
    /// </summary>
    internal static class DockManager
    {
        /// <summary>
        /// Dependency property key for dock manager.
        /// </summary>
        private static readonly DependencyPropertyKey DockManagerPropertyKey = Utilities.ReadPropertyKey("DockManagerPropertyKey", typeof(XamDockManager));

        /// <summary>
        /// Dependency property key for pane location.
        /// </summary>
        private static readonly DependencyPropertyKey PaneLocationPropertyKey = Utilities.ReadPropertyKey("PaneLocationPropertyKey", typeof(XamDockManager));

        /// <summary>
        /// Gets xam dock manager of specified dependency object.
        /// </summary>
        /// <param name="d">Dependency object.</param>
        /// <returns>Xam dock manager.</returns>
        internal static XamDockManager GetDockManager(DependencyObject d)
        {
            // Reading uses the public dependency property. Writing needs the read-only key, which
            // is resolved by name on XamDockManager.
            return (XamDockManager)d.GetValue(XamDockManager.DockManagerProperty);
        }

        /// <summary>
        /// Sets xam dock manager of specified dependency object.
        /// </summary>
        /// <param name="d">Dependency object.</param>
        /// <param name="value">Xam dock manager.</param>
        internal static void SetDockManager(DependencyObject d, XamDockManager value)
        {
            // The private key is required because DockManagerProperty is read-only; a plain
            // SetValue on the public property would throw.
            d.SetValue(DockManagerPropertyKey, value);
        }

        /// <summary>
        /// Gets pane location of specified dependency object.
        /// </summary>
        /// <param name="d">Dependency object.</param>
        /// <returns>Pane location.</returns>
        public static PaneLocation GetPaneLocation(DependencyObject d)
        {
            // Reading goes through the public read-only PaneLocationProperty of XamDockManager.
            return (PaneLocation)d.GetValue(XamDockManager.PaneLocationProperty);
        }

        /// <summary>
        /// Sets pane location of specified dependency object.
        /// </summary>
        /// <param name="d">Dependency object.</param>
        /// <param name="value">Pane location.</param>
        internal static void SetPaneLocation(DependencyObject d, PaneLocation value)
        {
            // This writes through the key obtained by name, so it fails if the dock manager no
            // longer exposes a member with that name.
            d.SetValue(PaneLocationPropertyKey, value);
        }
    }
}
