/*
 * Code-behind for a WPF user control that adds no behavior beyond loading its XAML-declared
 * content when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar
{
    /// <summary>
    /// Interaction logic for ConfigurationEditorControlBar.xaml
    /// </summary>
    public partial class ConfigurationEditorControlBar : UserControl
    {
        public ConfigurationEditorControlBar()
        {
            InitializeComponent();
        }
    }
}
