/*
 * Code-behind for a WPF user control: the constructor builds its XAML content through
 * InitializeComponent, and an Expander Expanded handler is declared that takes no action.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for CriteriaSelection.xaml
    /// </summary>
    public partial class CriteriaSelection : UserControl
    {
        public CriteriaSelection()
        {
            InitializeComponent();
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
        }
    }
}
