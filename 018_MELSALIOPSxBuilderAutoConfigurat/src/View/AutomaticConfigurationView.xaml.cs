/*
 * Code-behind for the automatic configuration screen, a user control. When it loads, it hides the
 * navigation popup. After each key release inside it, it runs the bindable ActivityCommand with
 * the view itself as the command parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MELSALIO.PSxBuilder.Utilities.Services;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for AutomaticConfigurationView.xaml
    /// </summary>
    public partial class AutomaticConfigurationView : UserControl
    {
        public AutomaticConfigurationView()
        {
            // Subscribed before InitializeComponent, so the handler is already attached when the
            // control enters the tree.
            this.Loaded += this.OnUserControlLoaded;
            InitializeComponent();
        }

        void OnUserControlLoaded(object sender, RoutedEventArgs e)
        {
            NavigationService.Instance.HideNavigationPopup();
        }

        /// <summary>
        /// Fires for any key, because the preview event tunnels down from child controls. The base
        /// handler runs first, then the command runs only when one is bound.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);
            if (ActivityCommand != null)
            {
                ActivityCommand.Execute(this);
            }
        }

        public ICommand ActivityCommand
        {
            get { return (ICommand)GetValue(ActivityCommandProperty); }
            set { SetValue(ActivityCommandProperty, value); }
        }

        /// <summary>
        /// Defaults to null, which turns the key handling into a no-op.
        /// </summary>
        public static readonly DependencyProperty ActivityCommandProperty =
            DependencyProperty.Register("ActivityCommand", typeof(ICommand), typeof(AutomaticConfigurationView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));


    }
}
