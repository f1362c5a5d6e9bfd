/*
 * Code-behind for the package selection segment list view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for PackageSelectionSegmentListFieldView.xaml
    /// </summary>
    public partial class PackageSelectionSegmentListFieldView : UserControl
    {
        public PackageSelectionSegmentListFieldView()
        {
            InitializeComponent();
        }
    }
}
