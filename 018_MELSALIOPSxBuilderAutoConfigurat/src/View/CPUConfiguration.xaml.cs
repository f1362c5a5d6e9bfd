/*
 * Code-behind for the CPU configuration user control; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for CPUConfiguration.xaml
    /// </summary>
    public partial class CPUConfiguration : UserControl
    {
        public CPUConfiguration()
        {
            InitializeComponent();
        }

    }
}
