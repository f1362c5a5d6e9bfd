using System.Windows;
using System.Windows.Controls;
using ALVATRO.ToolPattern.Client.Command;
using ALVATRO.ToolPattern.Client.Controllers;
using ALVATRO.ToolPattern.Client.Controls;
using ALVATRO.ToolPattern.Client.Data.Mapping;
using ALVATRO.ToolPattern.Client.Views;
using ALVATRO.ToolPattern.EventBroker;
using ALVATRO.ToolPattern.EventBroker.Commanding;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorControlBar
{
    /// <summary>
    /// Interaction logic for ConfigurationEditorControlBar.xaml
    /// </summary>
    public partial class ConfigurationEditorControlBar : UserControl
    {
        public ConfigurationEditorControlBar()
        {
            // Builds only the empty gb_ConfEditor group box; no content or bindings are added
            // here.
            InitializeComponent();
        }
    }
}
