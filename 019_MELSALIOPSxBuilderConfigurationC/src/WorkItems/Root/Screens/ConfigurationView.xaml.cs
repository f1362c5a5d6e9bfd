using System.Windows;
using System.Windows.Controls;
using Prism.Regions;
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
        /// The markup holds only an empty Grid, and the code-behind adds nothing beyond loading it.
        /// </summary>
        public ConfigurationView()
        {
            InitializeComponent();
        }
    }
}
