/*
 * Code-behind for a WPF user control whose constructor only builds its XAML-defined content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for CatalogSelectionView.xaml
    /// </summary>
    public partial class CatalogSelectionView : UserControl
    {
        public CatalogSelectionView()
        {
            InitializeComponent();
        }
    }
}
