namespace ALVATRO.Workbench.Shell.Views
{
    using Xceed.Wpf.AvalonDock;

    /// <summary>
    /// The docking manager of a tool view that hosts the tool's "Main" region.
    /// </summary>
    public class MainRegionManager : DockingManager
    {
    }
}
