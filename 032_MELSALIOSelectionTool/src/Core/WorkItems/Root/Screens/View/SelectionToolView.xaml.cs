using System.Windows.Controls;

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
        }
    }
}
