using System.Windows;
using System.Windows.Controls;
namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for AutomaticConfigurationGridView.xaml
    /// </summary>
    public partial class AutomaticConfigurationGridView : UserControl
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AutomaticConfigurationGridView"/> class.
        /// </summary>
        public AutomaticConfigurationGridView()
        {
            // Only builds the visual tree declared in the XAML; there is no code-behind state.
            InitializeComponent();
        }

        #endregion
    }
}
