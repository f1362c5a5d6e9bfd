namespace ALVATRO.Workbench.Shell.Views
{
    using System.Windows;

    using ALVATRO.Workbench.Shell.ViewModels;

    using Xceed.Wpf.AvalonDock;
    using Xceed.Wpf.AvalonDock.Layout;

    /// <summary>
    /// Helpers linking tools, their views, their view groups and the windows hosting them.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Gets the view of a tool.
        /// </summary>
        internal static ToolView View(ToolViewModel tool)
        {
            return (tool != null) ? tool.View as ToolView : null;
        }

        /// <summary>
        /// Gets the view group of a tool, from its view-port metadata (empty when it names none).
        /// </summary>
        internal static string ViewGroup(ToolViewModel tool)
        {
            return (tool != null && tool.Metadata != null) ? tool.Metadata.ViewGroup ?? string.Empty : string.Empty;
        }

        /// <summary>
        /// Gets the view group of the tool a view presents.
        /// </summary>
        internal static string ViewGroup(ToolView view)
        {
            return ViewGroup(view.DataContext as ToolViewModel);
        }

        /// <summary>
        /// Gets the workbench window hosting an element (the window that displays panes), or null.
        /// </summary>
        public static WindowView PaneWindow(this DependencyObject element)
        {
            return Window.GetWindow(element) as WindowView;
        }

        /// <summary>
        /// Gets the workbench window hosting a view.
        /// </summary>
        internal static WindowView WindowView(this ToolView view)
        {
            return Window.GetWindow(view) as WindowView;
        }

        /// <summary>
        /// Tells whether a view is the active pane of its container.
        /// </summary>
        internal static bool IsActive(this ToolView view)
        {
            PaneContainer container = view.Container;
            return container != null && ReferenceEquals(container.ActivePane, view);
        }

        /// <summary>
        /// Gets the document last focused in a docking manager's layout, or null.
        /// </summary>
        internal static LayoutContent ActiveDocument(DockingManager manager)
        {
            LayoutRoot layout = (manager != null) ? manager.Layout : null;
            return (layout != null) ? layout.LastFocusedDocument : null;
        }
    }
}
