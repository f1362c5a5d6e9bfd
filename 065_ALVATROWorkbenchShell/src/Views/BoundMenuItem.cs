namespace ALVATRO.Workbench.Shell.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// The menu item of a tool view whose items are the views of the tool's "Menu" region.
    /// </summary>
    public class BoundMenuItem : MenuItem
    {
    }
}
