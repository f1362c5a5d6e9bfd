using System.Windows.Controls;
using ALVATRO.ToolPattern.Presentation.Docking;
using Dock = ALVATRO.ToolPattern.Presentation.Docking.Dock;

namespace MELSALIO.PSxBuilder.ProjectManagement.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Interaction logic for ProjectManagementView.xaml
    /// </summary>
    public partial class ProjectManagementView : UserControl
    {
        #region Constructors

        public ProjectManagementView()
        {
            // Loads the XAML layout; must run before any named element is used.
            InitializeComponent();
            // Shown by the "Main" docking region as a tab.
            Dock.SetMetadata(this, new DockMetadata { Title = "Project", Options = DockingOptions.Tabbed, DefaultLayout = new Layout { State = DockingState.Tabbed } });
        }

        #endregion
    }
}
