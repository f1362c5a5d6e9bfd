/*
 * WPF user control whose visual content is declared in its paired XAML.
 */
using System.Windows.Controls;

namespace ALVATRO.Workbench.Activation.Screens.Activate
{
    public partial class ActivateView : UserControl
    {
        public ActivateView()
        {
            // Builds the XAML-declared elements; they are unavailable before this call.
            InitializeComponent();
        }
    }
}
