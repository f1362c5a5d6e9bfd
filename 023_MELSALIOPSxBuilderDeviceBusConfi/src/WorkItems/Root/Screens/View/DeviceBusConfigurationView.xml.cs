/*
 * Sets up the view for the device bus grid: once the control is loaded it hides the navigation
 * popup, and after a choice in a bound ComboBox it puts that box back on its first item.
 */
using MELSALIO.PSxBuilder.Utilities.Services;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for DeviceBusConfigurationView.xaml
    /// </summary>
    public partial class DeviceBusConfigurationView : UserControl
    {
        public DeviceBusConfigurationView()
        {
            // The handler is attached before InitializeComponent, so it is already in place when
            // the control's Loaded event fires.
            this.Loaded += OnUserControlLoaded;
            InitializeComponent();
        }

        #region EventHandlers

        private void OnUserControlLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            NavigationService.Instance.HideNavigationPopup();
        }
        #endregion

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (sender as ComboBox).InvalidateVisual();
            (sender as ComboBox).SelectedIndex = 0;
        }

    }
}
