/*
 * Code-behind for a WPF user control; its constructor builds the visual tree defined in the XAML
 * markup.
 */
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Interaction logic for AutoConfigurationView.xaml
    /// </summary>
    public partial class AutoConfigurationView : UserControl
    {
        public AutoConfigurationView()
        {
            InitializeComponent();
        }
    }
}
