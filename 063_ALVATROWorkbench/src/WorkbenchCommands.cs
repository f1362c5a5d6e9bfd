using System.Windows.Input;

namespace ALVATRO.Workbench {
    
    /// <summary>
    /// Represents the WPF specific workbench routed commands.
    /// </summary>
    public static class WorkbenchCommands {

        /// <summary>
        /// Gets the tool suite application close.
        /// </summary>
        public static readonly RoutedCommand CloseWorkbenchCommand = new RoutedCommand("CloseWorkbench", typeof(WorkbenchCommands));
    }
}
