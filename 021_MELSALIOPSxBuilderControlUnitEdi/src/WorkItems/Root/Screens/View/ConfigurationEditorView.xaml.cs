/*
 * WPF user control that hides the navigation popup through the shared navigation service each time
 * the control is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using MELSALIO.PSxBuilder.Utilities.Services;


namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for ConfigurationEditorView.xaml
    /// </summary>
    public partial class ConfigurationEditorView : UserControl
    {
        public ConfigurationEditorView()
        {
            InitializeComponent();
            Loaded += OnUserControlLoaded;
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every Loaded event, which WPF can raise again when the control is added back to
        /// the visual tree, so the popup is hidden each time.
        /// </summary>
        private void OnUserControlLoaded(object sender, RoutedEventArgs e)
        {
            NavigationService.Instance.HideNavigationPopup();
        }
    }
}
