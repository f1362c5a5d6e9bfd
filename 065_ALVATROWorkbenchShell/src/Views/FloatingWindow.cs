namespace ALVATRO.Workbench.Shell.Views
{
    using System.Windows;
    using Infragistics.Windows.DockManager;

    /// <summary>
    /// Represents floating tool window.
    /// </summary>
    public class FloatingWindow : PaneToolWindow
    {
        /// <summary>
        /// Called when the visual parent of this element in the visual tree is changed.
        /// </summary>
        /// <param name="oldParent">Previous visual parent.</param>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            // The base class runs first so that Parent already points at the host window.
            base.OnVisualParentChanged(oldParent);

            Window window = this.Parent as Window;
            if (window != null)
            {
                // A resource reference is used so the host window restyles when application
                // resources change.
                window.SetResourceReference(FrameworkElement.StyleProperty, "FloatingWindow_ToolWindowHostWindow");
            }
        }
    }
}
