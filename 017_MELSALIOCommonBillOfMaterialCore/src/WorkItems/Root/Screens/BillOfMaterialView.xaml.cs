/*
 * Code-behind for the bill-of-material screen's XAML user control, which holds no logic beyond
 * loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Interaction logic for BillOfMaterialView.xaml
    /// </summary>
    public partial class BillOfMaterialView : UserControl
    {
        public BillOfMaterialView()
        {
            InitializeComponent();
        }
    }
}
