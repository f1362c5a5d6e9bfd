/*
 * Code-behind for a WPF user control defined wholly in XAML; its constructor only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid
{
    /// <summary>
    /// Interaction logic for ConfigurationEditorGrid.xaml
    /// </summary>
    public partial class ConfigurationEditorGrid : UserControl
    {
        public ConfigurationEditorGrid()
        {
            InitializeComponent();
        }
    }
}
