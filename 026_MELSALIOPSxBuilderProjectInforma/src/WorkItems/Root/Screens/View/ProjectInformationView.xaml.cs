/*
 * WPF user control code-behind whose only work is loading its XAML-defined content when
 * constructed.
 */
using MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Screens.ViewModel;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for ProjectInformationView.xaml
    /// </summary>
    public partial class ProjectInformationView : UserControl
    {
        public ProjectInformationView()
        {
            // Loads the XAML markup; named elements stay null before this call.
            InitializeComponent();
        }
    }
}
