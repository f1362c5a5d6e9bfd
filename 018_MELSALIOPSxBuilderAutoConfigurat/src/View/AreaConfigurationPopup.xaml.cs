/*
 * Code-behind for a popup user control that exposes one bindable height value,
 * ContainerMaximumHeight, to its XAML and to whatever hosts it. The value lives in a dependency
 * property registered with a default of 0.0. The property binds two-way by default, so a plain
 * binding from the host can both read and write it. It is also flagged to affect rendering, so a
 * new value triggers a redraw.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for AreaConfigurationPopup.xaml.
    /// </summary>
    public partial class AreaConfigurationPopup : UserControl
    {
        #region Public Dependency Properties and DependencyProperty Registration

        // Using a DependencyProperty as the backing store for ContainerMaximumHeight.
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ContainerMaximumHeightProperty = DependencyProperty.Register(
            "ContainerMaximumHeight",
            typeof(double),
            typeof(AreaConfigurationPopup),
            new FrameworkPropertyMetadata(
                0.0,
                FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        #endregion Public Dependency Properties and DependencyProperty Registration

        #region CTOR

        /// <summary>
        /// Builds the visual tree declared in the XAML.
        /// </summary>
        public AreaConfigurationPopup()
        {
            this.InitializeComponent();
        }

        #endregion CTOR

        #region Public Properties

        /// <summary>
        /// CLR wrapper over the dependency property; the default 0.0 applies until a binding or
        /// caller sets it.
        /// </summary>
        public double ContainerMaximumHeight
        {
            get
            {
                return (double)this.GetValue(AreaConfigurationPopup.ContainerMaximumHeightProperty);
            }

            set
            {
                this.SetValue(AreaConfigurationPopup.ContainerMaximumHeightProperty, value);
            }
        }

        #endregion Public Properties
    }
}
