using System.Windows;
using System.Windows.Controls;
using Prism.Regions;
using ALVATRO.ToolPattern.Presentation.Docking;
using Dock = ALVATRO.ToolPattern.Presentation.Docking.Dock;
using Microsoft.Practices.Unity;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.Configuration.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : UserControl
    {
        
        /// <summary>
        /// The markup holds only an empty Grid; the view carries the dock metadata with which the
        /// "Main" docking region shows it, as a tab.
        /// </summary>
        public ConfigurationView()
        {
            InitializeComponent();
            Dock.SetMetadata(this, new DockMetadata { Title = "Configuration", Options = DockingOptions.Tabbed, DefaultLayout = new Layout { State = DockingState.Tabbed } });
        }
    }
}
