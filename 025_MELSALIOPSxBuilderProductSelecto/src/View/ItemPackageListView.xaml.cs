/*
 * Code-behind for a WPF user control; the constructor loads the XAML-defined visual tree and adds
 * no other behaviour.
 */
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for ItemPackageListView.xaml
    /// </summary>
    public partial class ItemPackageListView : UserControl
    {
        public ItemPackageListView()
        {
            InitializeComponent();
        }
    }
}
