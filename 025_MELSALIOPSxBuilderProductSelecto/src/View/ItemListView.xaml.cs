/*
 * Code-behind for a WPF user control whose only logic is the InitializeComponent call in its
 * constructor.
 */
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for ItemListView.xaml
    /// </summary>
    public partial class ItemListView : UserControl
    {
        public ItemListView()
        {
            InitializeComponent();
        }
    }
}
