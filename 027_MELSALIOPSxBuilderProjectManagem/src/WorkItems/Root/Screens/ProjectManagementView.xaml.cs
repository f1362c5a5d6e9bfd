using System.Windows.Controls;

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
        }

        #endregion
    }
}
