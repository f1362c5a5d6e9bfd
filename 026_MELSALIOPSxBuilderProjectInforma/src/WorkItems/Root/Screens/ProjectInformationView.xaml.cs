using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// View of the View of Model for the project information
    /// </summary>
    public partial class ProjectInformationView : UserControl
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public ProjectInformationView()
        {
            // Loads the XAML markup for this control; it must run before any named element is
            // used.
            InitializeComponent();
        }
 
    }
}
