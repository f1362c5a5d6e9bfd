/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML markup in the
 * constructor.
 */
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for CriteriaSummary.xaml
    /// </summary>
    public partial class CriteriaSummary : UserControl
    {
        public CriteriaSummary()
        {
            InitializeComponent();
        }
    }
}
