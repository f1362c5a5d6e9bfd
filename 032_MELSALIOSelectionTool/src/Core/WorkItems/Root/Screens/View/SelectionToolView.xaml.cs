using System.Windows.Controls;
using ALVATRO.ToolPattern.Presentation.Docking;
using Dock = ALVATRO.ToolPattern.Presentation.Docking.Dock;

namespace MELSALIO.SelectionTool.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for SelectionToolView.xaml
    /// </summary>
    public partial class SelectionToolView : UserControl
    {
        public SelectionToolView()
        {
            // Loads the XAML markup; without it the Grid is never created.
            InitializeComponent();
            // Shown by the "Main" docking region floating, as its view model starts under the builder
            // workbench (SelectionToolViewModel.State), and closed only by the tool.
            Dock.SetMetadata(this, new DockMetadata { Title = "Selection", Options = DockingOptions.Tabbed | DockingOptions.Floating, DefaultLayout = new Layout { State = DockingState.Floating } });
        }
    }
}
